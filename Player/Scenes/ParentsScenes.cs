// Set-ups of the pages for parents: the parents page ("parents", behind the parent lock), the second
// parents page ("parentsPage2", which no code loads: reached with --scene) and the full-version page
// ("fullVersion").
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class ParentsScenes
	{
		/// <summary>An on/off switch (OptionToggleButton2): the "switch" with its "text" slides to "onposition".</summary>
		private static void Toggle(GameObject parent, string name, float x, float y)
		{
			GameObject toggle = Obj(name, parent, x, y, 0);
			Button(toggle, 3f, 1f);
			Add<tk2dTextMesh>(Obj("text", Obj("switch", toggle, -0.7f, 0, -0.1f)));
			Obj("onposition", toggle, 0.7f, 0, -0.1f);
			Add<OptionToggleButton2>(toggle);
		}

		/// <summary>A button that opens a link, with its own link set as in the scene.</summary>
		private static GameObject LinkButton(string name, float x, float y)
		{
			GameObject button = Obj(name, null, x, y, 0);
			Button(button, 3f, 1f);
			return button;
		}

		/// <summary>ForParentManager: the promotion switch, the home button and the social links.</summary>
		public static void Parents()
		{
			MainCamera(5f);
			Add<ForParentManager>(Obj("ForParentManager"));
			GameObject title = Obj("Title", null, 0, 4f, 0);
			Add<tk2dTextMesh>(title, t => t.text = "parents");
			Add<tk2dLanguageSnippet>(title);
			Toggle(null, "promotiontoggle", 0, 2f);
			Add<ReturnToMainBehaviour>(LinkButton("HomeButton", 5f, 4f));
			Add<LikeButton>(LinkButton("LikeButton", -4f, -2f));
			Add<ReviewUsButton>(LinkButton("ReviewUsButton", 0, -2f), r => r.reviewUsLink = "http://www.brightgames.example/review");
			GameObject subscribe = LinkButton("SubscribeButton", 4f, -2f);
			Add<tk2dMultiFontTextMesh>(Obj("text", subscribe, 0, 0, -0.1f));
			Add<SubscribeButton>(subscribe, s => s.subscribeLink = "http://www.brightgames.example/subscribe");
		}

		/// <summary>
		/// The second parents page: the main-screen overlay with its promo tile, which hands its
		/// connector to ParentsPageManager2 (the promotion, sound and music switches, the home button)
		/// and ParentsPage2, and the review and subscribe links.
		/// </summary>
		public static void ParentsPage2()
		{
			GameObject camera = MainCamera(5f).gameObject;
			GameObject overlay = Obj("MainScreenOverlay");
			Add<Animation>(overlay, a => a.playAutomatically = false);
			Clip(overlay, "Show", 0.5f);
			MainScene.Promotion(camera);
			Add<MainScreenOverlay>(overlay);
			GameObject page = Obj("ParentsPage");
			Add<ReturnToMainBehaviour>(LinkButton("HomeButton", 5f, 4f)).transform.parent = page.transform;
			Toggle(page, "promotiontoggle", 0, 2f);
			Toggle(page, "soundtoggle", 0, 0.5f);
			Toggle(page, "musictoggle", 0, -1f);
			GameObject languages = Obj("languagechoice", page, 0, -2f, 0);
			Add<tk2dTextMesh>(Obj("text", languages));
			Button(Obj("leftbutton", languages, -2f, 0), 0.8f, 0.8f);
			Button(Obj("rightbutton", languages, 2f, 0), 0.8f, 0.8f);
			Add<ChoiceBox>(languages, c => { c.choices = new System.Collections.Generic.List<string> { "english" }; c.translationFunction = LanguageManager.GetSnippet; });
			Add<ParentsPageManager2>(page);
			Add<ParentsPage2>(page);
			Add<ReviewUsButtonBehaviour>(LinkButton("ReviewUs", -3f, -3f), r => r.reviewUsLink = "http://www.brightgames.example/review");
			Add<SubscribeButtonBehaviour>(LinkButton("Subscribe", 3f, -3f), s => s.subscribeLink = "http://www.brightgames.example/subscribe");
		}

		/// <summary>FullVersionPage and the button that opens the full version's link.</summary>
		public static void FullVersion()
		{
			MainCamera(5f);
			Add<FullVersionPage>(Obj("FullVersionPage"));
			Add<FullVersionButton>(LinkButton("FullVersionButton", 0, -1f));
			GameObject text = Obj("FullVersionText", null, 0, 2f, 0);
			Add<TextMesh>(text, t => t.text = "full version text");
			Add<SimpleFormatterUtil>(text);
			Add<TextElementBehaviour>(text);
			GameObject label = Obj("FullVersionLabel", null, 0, -2.5f, 0);
			Add<TextMesh>(label, t => t.text = "Get all the dishes of the full version");
			Add<SimpleFormatterUtil>(label, f => f.maxLineChars = 12);
		}
	}
}
