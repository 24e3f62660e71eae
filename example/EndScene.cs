// Scene 2 "TheEnd" built in code: the ending picture, its hand cursor and the button back to the menu.
using UnityEngine;
using static Build;

public static class EndScene
{
	public static void Build()
	{
		Common();
		TheEnd end = Fill(Add<TheEnd>(Root("TheEnd")));
		Label(end.gameObject, "Text", "THE END");
		Btn(end.gameObject, "m_Ok", () => end.OnClick());
		Label(end.m_HandMouse, "Text", "☞");
		end.m_HandMouse.SetActive(false);
		MenuScene.BuildLoading(Root("Canvas"));
		Activate();
	}
}
