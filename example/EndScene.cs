// Scene 2 "TheEnd" built in code: the ending picture, its hand cursor and the button back to the menu.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class EndScene
{
	public static void Build()
	{
		Common();
		TheEnd end = Fill(Add<TheEnd>(Root("TheEnd")));
		Add<Text>(end.gameObject, "Text").text = "THE END";
		Add<Button>(end.m_Ok).onClick.AddListener(() => end.OnClick());
		Add<Text>(end.m_HandMouse, "Text").text = "☞";
		end.m_HandMouse.SetActive(false);
		MenuScene.BuildLoading(Root("Canvas"));
		Activate();
	}
}
