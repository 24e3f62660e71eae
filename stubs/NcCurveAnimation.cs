// Stand-in for the effect package's NcCurveAnimation component: holds the curve time the scripts set.
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
	public float m_FloatTime;
}
