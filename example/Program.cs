// The host's part, what Unity does with the menu scene: lay out its objects, hand them to the
// scripts' public fields, start each behaviour once it is active, and call a handler per click.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene from stub objects, fills the scripts' public fields and drives them as
/// Unity would.
/// </summary>
public class Menu_Scene
{
	public readonly Main_Menu_Controller Menu;
	public readonly Player_Name_Script Name_Script;
	/// <summary>
	/// All created objects in creation order, so a child comes after its parent. Screen prints from
	/// this list and Click looks up key buttons here.
	/// </summary>
	List<GameObject> Objects = new List<GameObject>();
	/// <summary>
	/// Behaviours already started, so that no Start runs twice.
	/// </summary>
	HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>();

	/// <summary>
	/// The stub Transform setter also records the child under its parent. Every object is kept in
	/// Objects whatever its flag, and activeInHierarchy later decides whether it is shown.
	/// </summary>
	GameObject Add(string name, GameObject parent, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		Objects.Add(g);
		return g;
	}

	T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Add(name, parent).AddComponent<T>();
	}

	// Loads the scene and starts its active behaviours.
	public Menu_Scene()
	{
		// A fresh ad stub for each scene, so banners and the ad count start empty.
		AdsManager.Instance = new AdsManager();
		Menu = Add<Main_Menu_Controller>("Main_Menu", null);
		string[] panels = { "Exit_Panel", "Primary_Panel", "Player_Panel", "Mode_Panel", "Level_Panel", "Loading_Panel" };
		// Only index 1, Primary_Panel, starts active. Panels[2] is Player_Panel and Panels[4] is
		// Level_Panel, which the lines below fill.
		Menu.Panels = panels.Select((name, n) => Add(name, null, n == 1)).ToArray();
		Menu.Models = Add("Models", null, false);
		// Thirteen models, Model_0 to Model_12, start inactive under an inactive root. A model
		// shows only when both it and Models are active.
		Menu.Selectable = Enumerable.Range(0, 13).Select(n => Add("Model_" + n, Menu.Models, false)).ToArray();

		GameObject player = Menu.Panels[2];
		Menu.A_Bar = Add<Image>("A_Bar", player);
		Menu.D_Bar = Add<Image>("D_Bar", player);
		Menu.ACC_Bar = Add<Image>("ACC_Bar", player);
		Menu.S_Bar = Add<Image>("S_Bar", player);
		Menu.Player_Name_Text = Add<Text>("Player_Name_Text", player);
		Menu.Player_Price_Text = Add<Text>("Player_Price_Text", player);
		Menu.Cash_Text = Add<Text>("Cash_Text", player);
		Menu.Select = Add<Button>("Select", player);
		Menu.Select_Play = Add<Button>("Select_Play", player);
		// Click skips a button that is not interactable, so Select_Play does nothing until
		// something enables it.
		Menu.Select_Play.interactable = false;
		Menu.Purchase_Btn = Add<Button>("Purchase_Btn", player);
		// The Animator lets Screen report an enabled animator as "animated".
		Menu.Purchase_Btn.gameObject.AddComponent<Animator>();
		Menu.Player_Btn_Price_Text = Add<Text>("Player_Btn_Price_Text", Menu.Purchase_Btn.gameObject);

		GameObject level = Menu.Panels[4];
		// Each level button gets its own Time and Level_Image child, so Time[n] and Level_Image[n]
		// belong to Level_Selection[n].
		Menu.Level_Selection = Enumerable.Range(0, 10).Select(n => Add<Button>("Level_" + n, level)).ToArray();
		Menu.Time = Menu.Level_Selection.Select(b => Add<Text>("Time", b.gameObject)).ToArray();
		Menu.Level_Image = Menu.Level_Selection.Select(b => Add<Image>("Level_Image", b.gameObject)).ToArray();
		// Sprites are not components, so these four are not in Objects.
		Menu.Mode_Image = Enumerable.Range(0, 4).Select(m => new Sprite { name = "Mode_" + m }).ToArray();

		Menu.Purchase_Panel = Add("Purchase_Panel", null, false);
		Menu.Purchase_Panel_Title = Add<Text>("Purchase_Panel_Title", Menu.Purchase_Panel);
		Menu.Purchase_Panel_Text = Add<Text>("Purchase_Panel_Text", Menu.Purchase_Panel);

		Menu.PlayerChange_Name_Panel = Add("PlayerChange_Name_Panel", null, false);
		Name_Script = Menu.PlayerChange_Name_Panel.AddComponent<Player_Name_Script>();
		Name_Script.Text_Name = Add<InputField>("Text_Name", Menu.PlayerChange_Name_Panel);
		// There is one button per letter, Key_A to Key_Z, each with a Text label. Keywords[16] is
		// therefore Q's label.
		Name_Script.Keywords = Enumerable.Range('A', 26).Select(c =>
		{
			Text label = Add<Text>("Text", Add<Button>("Key_" + (char)c, Menu.PlayerChange_Name_Panel).gameObject);
			label.text = ((char)c).ToString();
			return label;
		}).ToArray();
		// This runs last, once every field is set, so each Start sees the whole scene.
		Start_Behaviours();
	}

	// Unity calls Start once, before the next frame, on each behaviour active in the hierarchy.
	void Start_Behaviours()
	{
		// Menu comes first, so if its Start makes the name panel active, Name_Script starts in the
		// same pass. Started.Add returns false for a behaviour already started, and it then does
		// not start again.
		foreach (MonoBehaviour b in new MonoBehaviour[] { Menu, Name_Script })
			if (b.gameObject.activeInHierarchy && Started.Add(b))
				b.GetType().GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, null);
	}

	// Each line names a public handler, with its argument: "Exit 2", "Add_Value Q" (a key's label).
	public void Click(params string[] lines)
	{
		foreach (string line in lines)
		{
			string[] words = line.Split(' ');
			MonoBehaviour target = Menu;
			BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// DeclaredOnly leaves inherited members out. A name declared by the controller wins,
			// and only names it lacks are tried on the name script.
			MethodInfo method = typeof(Main_Menu_Controller).GetMethod(words[0], flags);
			if (method == null)
			{
				target = Name_Script;
				method = typeof(Player_Name_Script).GetMethod(words[0], flags);
			}
			if (method == null)
				throw new ArgumentException("no such button: " + words[0]);
			// For a GameObject parameter the argument is upper-cased and names a key, so
			// "Add_Value q" passes Key_Q. Other parameter types convert the word, so "Exit 2"
			// passes the integer 2.
			object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
				? Objects.Find(g => g.name == "Key_" + words[1].ToUpper())
				: Convert.ChangeType(words[1], p.ParameterType)).ToArray();
			// As in Unity, a button that is not interactable calls nothing.
			Button button = words[0] switch
			{
				"Purchase" => Menu.Purchase_Btn,
				"Select_Player" => Menu.Select,
				"Play_Models_Select" => Menu.Select_Play,
				"Level_Selection_Btn" => Menu.Level_Selection[(int)args[0]],
				_ => null
			};
			// Only the four mapped handlers are gated, and the argument picks the level button.
			// Start_Behaviours runs even after a click that was skipped.
			if (button == null || button.interactable)
				method.Invoke(target, args);
			Start_Behaviours();
		}
	}

	// One line for each object active in the hierarchy, then the banners and Application's requests.
	public string Screen()
	{
		StringBuilder screen = new StringBuilder();
		// A child of an inactive parent is left out, even when its own flag is set.
		foreach (GameObject g in Objects.Where(o => o.activeInHierarchy))
		{
			Text text = g.GetComponent<Text>();
			InputField input = g.GetComponent<InputField>();
			Image image = g.GetComponent<Image>();
			Button button = g.GetComponent<Button>();
			Animator animator = g.GetComponent<Animator>();
			screen.AppendLine(g.name
				+ (text != null ? " \"" + text.text + "\"" : "")
				+ (input != null ? " [" + input.text + "]" : "")
				+ (image != null ? " fill " + image.fillAmount + (image.sprite != null ? " sprite " + image.sprite.name : "") : "")
				+ (button != null ? (button.interactable ? " interactable" : " not interactable") : "")
				+ (animator != null && animator.enabled ? " animated" : ""));
		}
		// Banner names come in the set's enumeration order.
		screen.AppendLine("banners: " + string.Join(", ", AdsManager.Instance.Banners_Showing) + "; quit ads: " + AdsManager.Instance.Ads_Asked);
		// The initial values, -1, null and false, mean nothing was requested, and they print no
		// line.
		if (Application.loadedLevel >= 0)
			screen.AppendLine("level loaded: " + Application.loadedLevel);
		if (Application.openedURL != null)
			screen.AppendLine("url opened: " + Application.openedURL);
		if (Application.quit)
			screen.AppendLine("quit");
		return screen.ToString();
	}

	static void Main()
	{
		// Main reads one click per input line until Close_Game sets quit or input ends, and it
		// prints the screen after each click.
		Menu_Scene scene = new Menu_Scene();
		Console.Write(scene.Screen());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				scene.Click(line);
			}
			catch (Exception e)
			{
				// Unity logs a handler's error and goes on.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			Console.Write(scene.Screen());
		}
	}
}
