/*
 * Tests drive the menu through Menu_Scene the way a player would, one handler name per click, and
 * then check the scene's objects, the saved PlayerPrefs, the ad stub and the requests recorded by
 * Application. Each test begins with Load, which points PlayerPrefs at a new temporary file that
 * holds only the lines the test gives. The scene's Start therefore reads exactly that state, and
 * writes from one test never reach another test's file. Each new scene also replaces
 * AdsManager.Instance, so the banner names and the ad count start empty.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts, PlayerPrefs and Application are static.
public class Menu_Tests
{
	// Loads the menu scene on a fresh prefs file holding the given "key<TAB>value" lines.
	static Menu_Scene Load(params string[] prefs)
	{
		// Setting path drops the cached values. The file must be written before the scene is
		// built, because the next read loads it and Start reads prefs while the scene is being
		// built.
		PlayerPrefs.path = Path.GetTempFileName();
		File.WriteAllLines(PlayerPrefs.path, prefs);
		return new Menu_Scene();
	}

	/// <summary>
	/// Only objects active in the hierarchy count, so an active model under the inactive Models
	/// root counts as hidden. Tests that need the model's own flag check activeSelf instead.
	/// </summary>
	static bool Shown(GameObject g) { return g.activeInHierarchy; }

	// Jobs

	[Fact]
	public void Start_Shows_Primary_Panel_Small_Banner_Name_Panel_And_Saved_Character()
	{
		// On the primary panel Models is inactive, so Selectable[2] can only be seen through
		// activeSelf.
		Main_Menu_Controller menu = Load("Player\t2").Menu;
		Assert.True(Shown(menu.Panels[1]));
		Assert.False(Shown(menu.Panels[3]));
		// With no Removeads key, the tests expect exactly one banner.
		Assert.Equal(new[] { "Small Bottom Right" }, AdsManager.Instance.Banners_Showing);
		Assert.True(Shown(menu.PlayerChange_Name_Panel));
		Assert.True(menu.Selectable[2].activeSelf);
		Assert.Equal("MICHAEL_THE_CARGO_GUY", menu.Player_Name_Text.text);
	}

	[Fact]
	public void Browsing_Opens_On_Saved_Character_And_Arrows_Swap_Everything()
	{
		// Character 3 is saved but not owned, character 4 is owned, and the cash is 500.
		Menu_Scene scene = Load("Player\t3", "Player_4\t1", "Cash\t500");
		Main_Menu_Controller menu = scene.Menu;
		scene.Click("Main_Play");
		Assert.True(Shown(menu.Panels[2]));
		Assert.True(Shown(menu.Selectable[3]));
		Assert.Equal("PRICE : 3200", menu.Player_Price_Text.text);
		Assert.Equal(0.5f, menu.A_Bar.fillAmount);
		scene.Click("Press_Right");
		Assert.False(Shown(menu.Selectable[3]));
		Assert.True(Shown(menu.Selectable[4]));
		Assert.Equal("JORDAN_THE_OLD_GUY", menu.Player_Name_Text.text);
		// For an owned character the price line is empty and the purchase button reads PURCHASED.
		Assert.Equal("", menu.Player_Price_Text.text);
		Assert.Equal("PURCHASED", menu.Player_Btn_Price_Text.text);
		Assert.Equal("500", menu.Cash_Text.text);
		Assert.Equal(new[] { 0.55f, 0.6f, 0.73f, 0.68f }, new[] { menu.A_Bar, menu.D_Bar, menu.ACC_Bar, menu.S_Bar }.Select(b => b.fillAmount));
		Assert.True(menu.Select.interactable);
		Assert.False(menu.Purchase_Btn.interactable);
		scene.Click("Press_Left");
		Assert.True(Shown(menu.Selectable[3]));
		Assert.Equal("SARAH_THE_FEMALE_LAWYER", menu.Player_Name_Text.text);
		Assert.False(menu.Select.interactable);
		Assert.True(menu.Purchase_Btn.interactable);
		// Opening the panel again shows the saved character alone.
		scene.Click("Press_Right", "Exit 2", "Main_Play");
		Assert.False(Shown(menu.Selectable[4]));
		Assert.Equal("SARAH_THE_FEMALE_LAWYER", menu.Player_Name_Text.text);
	}

	[Fact]
	public void Purchase_With_Default_Cash_Owns_Character_And_Closing_Shows_Models()
	{
		Menu_Scene scene = Load();
		// With no Cash key the purchase of character 0 succeeds and leaves 200 cash.
		scene.Click("Main_Play", "Purchase");
		Assert.Equal(1, PlayerPrefs.GetInt("Player_0"));
		Assert.Equal(200, PlayerPrefs.GetInt("Cash"));
		Assert.True(Shown(scene.Menu.Purchase_Panel));
		Assert.Equal("CONGRADULATIONS!", scene.Menu.Purchase_Panel_Title.text);
		Assert.False(Shown(scene.Menu.Models));
		scene.Click("Close_Purchase_Panel");
		Assert.False(Shown(scene.Menu.Purchase_Panel));
		Assert.True(Shown(scene.Menu.Selectable[0]));
	}

	[Fact]
	public void Select_Saves_Browsed_Character_And_Play_Opens_Mode_Panel()
	{
		Menu_Scene scene = Load("Player_1\t1");
		// The scene creates Select_Play not interactable, and Click skips such a button. The mode
		// panel opening therefore shows that Select_Player enabled it.
		scene.Click("Main_Play", "Press_Right", "Select_Player", "Play_Models_Select");
		Assert.Equal(1, PlayerPrefs.GetInt("Player"));
		Assert.True(Shown(scene.Menu.Panels[3]));
		Assert.False(Shown(scene.Menu.Panels[2]));
		Assert.False(Shown(scene.Menu.Models));
	}

	[Fact]
	public void Back_Navigation_Walks_Panels_And_Restores_Saved_Character()
	{
		Menu_Scene scene = Load("Player\t2", "Player_2\t1");
		Main_Menu_Controller menu = scene.Menu;
		// Select_Player saves character 2, and Press_Right then browses to 3 without saving. Exit
		// 3 returns to the player panel on character 2, whose A bar is 0.425.
		scene.Click("Main_Play", "Select_Player", "Press_Right", "Play_Models_Select", "Exit 3");
		Assert.True(Shown(menu.Panels[2]));
		Assert.True(Shown(menu.Models));
		Assert.Equal(0.425f, menu.A_Bar.fillAmount);
		Assert.False(Shown(menu.Selectable[3]));
		Assert.Equal("MICHAEL_THE_CARGO_GUY", menu.Player_Name_Text.text);
		Assert.False(menu.Purchase_Btn.interactable);
		scene.Click("Exit 2");
		Assert.True(Shown(menu.Panels[1]));
		Assert.False(Shown(menu.Models));
		scene.Click("Exit 1");
		Assert.True(Shown(menu.Panels[0]));
		// Exit 1 from the primary panel opens the exit panel and asks for one quit ad.
		Assert.Equal(1, AdsManager.Instance.Ads_Asked);
		scene.Click("Exit 0");
		Assert.False(Shown(menu.Panels[0]));
		Assert.True(Shown(menu.Panels[1]));
		// With no ad service at all, Exit 1 must still open the exit panel.
		AdsManager.Instance = null;
		scene.Click("Exit 1");
		Assert.True(Shown(menu.Panels[0]));
	}

	[Fact]
	public void Mode_Selection_Enables_Only_Exactly_Unlocked_Levels()
	{
		// Only Level_1_1 reads exactly Unlocked. Level_1_2 is lowercase and Level_2_3 belongs to
		// mode 2, so levels 2 and 3 of mode 1 stay locked.
		Menu_Scene scene = Load("Level_1_1\tUnlocked", "Level_1_2\tunlocked", "Level_2_3\tUnlocked");
		Main_Menu_Controller menu = scene.Menu;
		scene.Click("Mode_Selection 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
		Assert.True(Shown(menu.Panels[4]));
		Assert.True(menu.Level_Selection[1].interactable);
		Assert.Equal("TIME : 140 SEC", menu.Time[1].text);
		Assert.False(menu.Level_Selection[2].interactable);
		Assert.False(menu.Level_Selection[3].interactable);
		Assert.Equal("Locked", menu.Time[3].text);
		Assert.All(menu.Level_Image, image => Assert.Same(menu.Mode_Image[1], image.sprite));
	}

	[Fact]
	public void Level_Start_Saves_Level_Switches_Banners_And_Loads_Scene_2()
	{
		Menu_Scene scene = Load("Level_0_3\tUnlocked");
		// Level_Selection_Btn 3 gets past Click's interactable check only because Level_0_3
		// unlocked button 3.
		scene.Click("Mode_Selection 0", "Level_Selection_Btn 3");
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.True(Shown(scene.Menu.Panels[5]));
		Assert.False(Shown(scene.Menu.Panels[4]));
		// The set is sorted because its enumeration order is not part of the result. The small
		// bottom-right banner from Start is gone.
		Assert.Equal(new[] { "Large Bottom Left", "Large Bottom Right", "Small Top Left", "Small Top Right" }, AdsManager.Instance.Banners_Showing.Order());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Rate_Us_And_More_Games_Open_The_Store_Page()
	{
		Menu_Scene scene = Load();
		scene.Click("Rate_Us");
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
		// Clearing the recorded URL makes the next assertion depend on More_Games alone.
		Application.openedURL = null;
		scene.Click("More_Games");
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
	}

	[Fact]
	public void Close_Game_Quits()
	{
		Load().Click("Close_Game");
		Assert.True(Application.quit);
	}

	[Fact]
	public void Name_Keyboard_Types_Toggles_Case_And_Done_Saves()
	{
		// Tutorial 1 keeps the name panel closed at load. Opening it makes the name script's
		// object active, so Click's Start_Behaviours runs its Start only then.
		Menu_Scene scene = Load("Tutorial\t1", "Player_Name\tbob");
		scene.Click("Open_ChangeNamePanel");
		Assert.Equal("bob", scene.Name_Script.Text_Name.text);
		// Keywords[16] is the label on Key_Q, which reads lowercase at this point.
		Assert.Equal("q", scene.Name_Script.Keywords[16].text);
		// Typing q, switching case, typing Q and adding a space turns bob into "bobqQ ".
		scene.Click("Add_Value Q", "Change_Case", "Add_Value Q", "Add_Space");
		Assert.Equal("Q", scene.Name_Script.Keywords[16].text);
		Assert.Equal("bobqQ ", scene.Name_Script.Text_Name.text);
		// Back_Space drops the trailing space, and Done then saves "bobqQ".
		scene.Click("Back_Space", "Done");
		Assert.False(Shown(scene.Menu.PlayerChange_Name_Panel));
		Assert.Equal("bobqQ", PlayerPrefs.GetString("Player_Name"));
	}

	// Rules the jobs rest on

	[Fact]
	public void Level_Screen_Flag_Opens_Mode_Panel_Once()
	{
		// A second scene on the same file opens on the primary panel, so the first Start used up
		// the flag.
		Main_Menu_Controller menu = Load("Level_Screen\t1").Menu;
		Assert.True(Shown(menu.Panels[3]));
		Assert.False(Shown(menu.Panels[1]));
		Assert.True(Shown(new Menu_Scene().Menu.Panels[1]));
	}

	[Fact]
	public void Removed_Ads_And_Tutorial_Keep_Banners_And_Name_Panel_Away()
	{
		Main_Menu_Controller menu = Load("Removeads\t1", "Tutorial\t1").Menu;
		Assert.Empty(AdsManager.Instance.Banners_Showing);
		Assert.False(Shown(menu.PlayerChange_Name_Panel));
	}

	[Fact]
	public void Browsing_Stops_At_First_And_Last_Character()
	{
		// Character 12 is the last of the 13 models, so Press_Right stays on it. Load() saves no
		// character and browsing opens on 0, so Press_Left stays there.
		Menu_Scene scene = Load("Player\t12");
		scene.Click("Main_Play", "Press_Right");
		Assert.True(Shown(scene.Menu.Selectable[12]));
		Assert.Equal("TRUMP_THE_PRISONER", scene.Menu.Player_Name_Text.text);
		scene = Load();
		scene.Click("Main_Play", "Press_Left");
		Assert.True(Shown(scene.Menu.Selectable[0]));
		Assert.Equal("JOHN_THE_OFFICE_GUY", scene.Menu.Player_Name_Text.text);
	}

	[Fact]
	public void Purchase_With_Too_Little_Cash_Saves_Nothing()
	{
		// 999 is too little for character 0, so neither ownership nor cash is written.
		Menu_Scene scene = Load("Cash\t999");
		scene.Click("Main_Play", "Purchase");
		Assert.Equal("UNSUCCESSFUL!", scene.Menu.Purchase_Panel_Title.text);
		Assert.False(PlayerPrefs.HasKey("Player_0"));
		Assert.Equal(999, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void Back_Space_On_Empty_Name_And_Close_Save_Nothing()
	{
		Menu_Scene scene = Load();
		// Without a Tutorial key the name panel is open from the start, so its script has already
		// run Start. Back_Space on an empty name leaves it empty, and Close discards the typed A.
		scene.Click("Back_Space");
		Assert.Equal("", scene.Name_Script.Text_Name.text);
		scene.Click("Add_Value A", "Close");
		Assert.False(Shown(scene.Menu.PlayerChange_Name_Panel));
		Assert.False(PlayerPrefs.HasKey("Player_Name"));
	}
}
