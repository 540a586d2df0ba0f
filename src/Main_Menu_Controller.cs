/*
 * Runs the main menu: it switches between screens in the Panels array, lets the player browse, buy
 * and choose a character, and picks a mode and level before loading the game scene. The field i
 * holds the browsed character and indexes the name, price and four stat tables, which are kept in
 * step. Ownership, cash, the chosen character, mode and level are all stored in PlayerPrefs, and
 * Show_Player_Price rereads them to set the buttons. Exit steps back one panel and, on the
 * character screen, resets the view to the saved character.
 */
using UnityEngine;
using UnityEngine.UI;


public class Main_Menu_Controller : MonoBehaviour {

	/// <summary>
	/// Set in Start only when still null, so a later controller does not replace the first.
	/// </summary>
	public static Main_Menu_Controller Instance;

	public GameObject Models, Purchase_Panel,PlayerChange_Name_Panel;//In players selection
	public GameObject[] Panels, Selectable;	
	/// <summary>
	/// Read by Mode_Selection at indexes 1 to 9 only, so level 3 shows "TIME : 120 SEC" and entry 0
	/// is never shown.
	/// </summary>
	public int[] T = { 150, 140, 130, 120, 110, 100, 90, 80, 70,60};
	/// <summary>
	/// A_V, D_V, AC_V and S_V are parallel 13-entry tables indexed by i and written straight into
	/// Image.fillAmount, so values stay within 0 to 1.
	/// </summary>
	private float[] A_V = { 0.25f, 0.35f, 0.425f, 0.5f, 0.55f, 0.55f, 0.625f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f};
	private float[] D_V = { 0.35f, 0.25f, 0.5f , 0.5f , 0.6f, 0.65f, 0.55f, 0.57f, 0.8f, 0.73f, 0.75f, 0.74f, 0.85f };
	private float[] AC_V = { 0.45f, 0.75f, 0.65f, 0.56f, 0.73f, 0.35f, 0.645f, 0.58f, 0.5f, 0.68f, 0.8f, 0.98f, 1f };
	private float[] S_V = { 0.45f, 0.65f, 0.725f, 0.76f, 0.68f, 0.78f, 0.77f, 0.85f, 0.95f, 0.58f, 0.8f, 0.85f, 0.9f};
	/// <summary>
	/// Overwritten by each Exit call with the panel being closed.
	/// </summary>
	private int Exit_Count = 1;

	public UnityEngine.UI.Button[] Level_Selection;//In primary buttons click    
	public UnityEngine.UI.Button Select, Select_Play, Purchase_Btn;//In players selection scene
	public UnityEngine.UI.Text[] Time;
    
	public Sprite[] Mode_Image;//in level Secltion
	public Image[] Level_Image;//in level Secltion

	public Image A_Bar, D_Bar, ACC_Bar,S_Bar; //in player Selection Screen
	public Text Player_Name_Text, Player_Price_Text, Player_Btn_Price_Text, Cash_Text;//in player Selection Screen
	private string [] Player_Name = { "JOHN_THE_OFFICE_GUY", "CHRISTANE_THE_HOUSE_WIFE", "MICHAEL_THE_CARGO_GUY" , "SARAH_THE_FEMALE_LAWYER" , "JORDAN_THE_OLD_GUY" , "EDEN_THE_COMPANY_CEO" , "DONALD_THE_JANITOR" , "ALEX_THE_RETIRED_MARINE" , "THE_FBI_GUY" , "MONIKA_THE_OLD_LADY" , "FRANKLIN_THE_SALES_GUY" , "SANTOSH_THE_DOCTOR" , "TRUMP_THE_PRISONER" };
    private int[] Player_Prices = { 1000, 2200, 2700, 3200, 4000, 4500, 5500, 6500, 7000, 8500, 9000, 1000, 12000 };

	/// <summary>
	/// Browsed character; it differs from the saved "Player" value until Select_Player stores it.
	/// </summary>
	private int i = 0;
	public Text Purchase_Panel_Title, Purchase_Panel_Text;
	
	void Start()
	{
		if (Instance == null) 
		{
			Instance = this; 
		}

		// A flag of 1 opens the menu straight on Panels[3], and clearing it makes that happen for
		// one load only.
		if (PlayerPrefs.GetInt("Level_Screen") == 1) 
		{
			Panels [1].SetActive (false);

			Panels [3].SetActive (true);
			PlayerPrefs.SetInt ("Level_Screen", 0);
		}

		// A missing "Removeads" key reads as 0, so ads run until it is set to something else.
		if(PlayerPrefs.GetInt("Removeads") == 0 && AdsManager.Instance != null)
		{
			Start_Banners_Function ();
		}

		//For name change Popup ,chnage panel true
		if(PlayerPrefs.HasKey("Tutorial") == false )
		{
			PlayerChange_Name_Panel.SetActive(true);
		}

		// Selectable and Player_Name must both have an entry at the saved index.
		i = PlayerPrefs.GetInt ("Player", 0);
		Selectable [PlayerPrefs.GetInt ("Player", 0)].SetActive (true);
		Player_Name_Text.text = Player_Name [PlayerPrefs.GetInt ("Player", 0)];
	}

	/// <summary>
	/// Hides every other banner position first, leaving only the small bottom-right banner shown on
	/// the menu.
	/// </summary>
	public void Start_Banners_Function()
	{
		AdsManager.Instance.HideAdmobSmallBannerAtTopLeft();
		AdsManager.Instance.HideAdmobSmallBannerAtTopRight();
		AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
		AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();

		AdsManager.Instance.ShowAdmobSmallBannerBottomRight();
	}

    public void Open_ChangeNamePanel()
    {
        PlayerChange_Name_Panel.SetActive(true);
    }

	// Update is called once per frame
	void Update () {

	}

	public void Main_Play()
	{
		Panels [1].SetActive (false);
		Panels [2].SetActive (true);
		Models.SetActive (true);
		// The model at the old i is hidden before i is reloaded, so a model left from earlier
		// browsing does not stay visible.
		Selectable[i].SetActive(false);
		i = PlayerPrefs.GetInt("Player" , 0 );
		Selectable[i].SetActive(true);
		Player_Name_Text.text = Player_Name[i];
		Show_Player_Price ();
		A_Bar.fillAmount = A_V [i];
		ACC_Bar.fillAmount = AC_V [i];
		S_Bar.fillAmount = S_V [i];
		D_Bar.fillAmount = D_V [i];

		Exit_Count = 2;
	}

	//Progress functions
	public void Show_Player_Price()
	{
		// 1200 is the starting cash when no "Cash" key exists; Purchase uses the same default.
		Cash_Text.text = PlayerPrefs.GetInt ("Cash", 1200).ToString();
		Player_Price_Text.text = "PRICE : " + Player_Prices [i].ToString ();
		// Ownership is stored per character, e.g. i = 3 uses key "Player_3"; an owned character
		// clears the price, enables Select and stops the purchase button's Animator.
		if (PlayerPrefs.GetInt ("Player_" + i, 0) == 1) 
		{
			Player_Btn_Price_Text.text = "PURCHASED";
			Purchase_Btn.interactable = false;
			Select.interactable = true;
			Player_Price_Text.text = string.Empty;
			Purchase_Btn.gameObject.GetComponent<Animator> ().enabled = false;
		} 
		else 
		{
			Player_Price_Text.text = "PRICE : " + Player_Prices [i].ToString ();
			Player_Btn_Price_Text.text = "PURCHASE";
			Purchase_Btn.interactable = true;
			Select.interactable = false;
			Purchase_Btn.gameObject.GetComponent<Animator> ().enabled = true;
		}
	}

	public void Purchase()
	{
		// With 1200 cash and a price of 1000 the buy succeeds and leaves 200. On failure nothing
		// is saved. Both branches hide Models so the popup sits in front, and Close_Purchase_Panel
		// shows them again.
		if (PlayerPrefs.GetInt ("Cash", 1200) >= Player_Prices [i]) 
		{
			// Ownership is saved before cash is reduced, and Show_Player_Price then redraws the
			// new cash and the purchased state.
			PlayerPrefs.SetInt ("Player_"+i , 1);
			PlayerPrefs.SetInt ("Cash" , PlayerPrefs.GetInt("Cash" , 1200) - Player_Prices[i] );
			Show_Player_Price ();
			Open_Purchase_Panel (true);
			Models.SetActive (false);
		}
		else 
		{
			Models.SetActive (false);
			Open_Purchase_Panel (false);
		}
	}

	//Pop up
	public void Open_Purchase_Panel(bool Option)
	{
		Purchase_Panel.SetActive(true);
		if (Option == false) 
		{
			Purchase_Panel_Title.text = "UNSUCCESSFUL!";
			Purchase_Panel_Text.text = "PROGRESS INCOMPLETE,PURCHASING NEW PLAYER FAILED..";
		} 
		else if (Option == true) 
		{
			Purchase_Panel_Title.text = "CONGRADULATIONS!";
			Purchase_Panel_Text.text = "PROGRESS COMPLETE,NEW PLAYER PURCHASED..";	
		}
	}

	public void Close_Purchase_Panel()
	{
		Purchase_Panel.SetActive (false);
		Models.SetActive (true);
	}

	//quit
	public void Close_Game()
	{
		// Has no effect when running in the editor.
		Application.Quit();
	}

	//player select functions
	public void Play_Models_Select()
	{
		// Moves from character selection to Panels[3], the mode choice that Mode_Selection leaves.
		Panels [2].SetActive	(false);
		Panels [3].SetActive	(true);
		Models.SetActive		(false);	
	}
	public void Select_Player()
	{
		// Select stays disabled until browsing reaches another owned character, because
		// Show_Player_Price enables it again.
		PlayerPrefs.SetInt("Player" , i);
		i = PlayerPrefs.GetInt("Player" , 0);
		Select.interactable		= false;
		Select_Play.interactable= true;
		
		A_Bar.fillAmount = A_V [i];
		ACC_Bar.fillAmount = AC_V [i];
		S_Bar.fillAmount = S_V [i];
		D_Bar.fillAmount = D_V [i];
		
	}

	public void Press_Right()
	{
		Selectable[i].SetActive(false);
		// Stops at 12, the last of 13 entries, so pressing right at the end shows the same
		// character again.
		if (i < 12) {
			i++;
		}
		Show_Player_Price ();
		A_Bar.fillAmount 	= A_V [i];
		ACC_Bar.fillAmount 	= AC_V [i];
		S_Bar.fillAmount 	= S_V [i];
		D_Bar.fillAmount 	= D_V [i];
		Player_Name_Text.text = Player_Name[i];
		Selectable[i].SetActive(true);
	}

	public void Press_Left()
	{
		Selectable[i].SetActive(false);
		// Stops at 0, so pressing left at the start shows the same character again.
		if (i > 0) {
			i--;
		}
		Show_Player_Price ();

		A_Bar.fillAmount 		= A_V [i];
		ACC_Bar.fillAmount 		= AC_V [i];
		S_Bar.fillAmount 		= S_V [i];
		D_Bar.fillAmount 		= D_V [i];
		Player_Name_Text.text 	= Player_Name[i];
		Selectable[i].SetActive(true);
	}

	//For Exit buttons in all
	public void Exit(int v)
	{ 
		// v is the panel being closed: Panels[v] is hidden and Panels[v - 1] shown, so v = 4
		// returns from levels to modes. v = 0 instead shows Panels[1], v = 1 may show the quit ad,
		// and v = 2 also hides Models.
		Exit_Count = v;	
		if(Exit_Count==2){	Models.SetActive(false);	}
		Panels[Exit_Count].SetActive(false);
		//Panel==0 description panel and panel=1 primary panel
		if(Exit_Count==0){	Panels[Exit_Count +1].SetActive(true);	}
		else
		{
			if(v == 1 && PlayerPrefs.GetInt("Removeads") == 0 && AdsManager.Instance != null)
			{
				AdsManager.Instance.ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting.Quit);
			}
			Panels[Exit_Count-1].SetActive(true);
		}
		
		if(Exit_Count==3)
		{
			// Browsing may have moved i, so restore the saved character's model, name, price and bars.
			Selectable[i].SetActive(false);
			i =PlayerPrefs.GetInt ("Player", 0);
			Selectable[i].SetActive(true);
			Player_Name_Text.text = Player_Name[i];
			Show_Player_Price ();
			A_Bar.fillAmount = A_V [i];
			ACC_Bar.fillAmount = AC_V [i];
			S_Bar.fillAmount = S_V [i];
			D_Bar.fillAmount = D_V [i];
			Models.SetActive(true);
		}
	}
	//level selection
	public void Mode_Selection(int Mode) 
	{
		// The mode is saved first and read back below, so the unlock key for mode 1, level 4 is
		// "Level_1_4" and needs the exact string "Unlocked".
		PlayerPrefs.SetInt("Mode",Mode);
		Panels[3].SetActive(false);
		Panels[4].SetActive(true);
		// This local i hides the character field, which stays unchanged. Level_Selection, Time and
		// Level_Image need at least 10 entries.
		for(int i = 1;i<=9;i++)
		{			
			if(PlayerPrefs.GetString("Level_"+PlayerPrefs.GetInt("Mode",0)+"_"+i) == "Unlocked" )
			{ 
				Level_Selection[i].interactable = true;
				Time[i].text ="TIME : "+ T[i].ToString() + " SEC";
			}
			else 
			{ 
				Time[i].text ="Locked";
				Level_Selection[i].interactable = false; 
			}
			
			// Mode_Image is indexed by the mode number, so each mode passed in needs a sprite.
			Level_Image[i].sprite = Mode_Image[PlayerPrefs.GetInt("Mode",Mode)];
		}
		Level_Image[0].sprite = Mode_Image[PlayerPrefs.GetInt("Mode",Mode)];
	}
	//level selection and loading
	public void Level_Selection_Btn(int i )
	{
		Panels[4].SetActive(false);
		Panels[5].SetActive(true);
		PlayerPrefs.SetInt("Level" , i );
		
        if(PlayerPrefs.GetInt("Removeads") == 0 && AdsManager.Instance != null)
		{
			AdsManager.Instance.HideAdmobSmallBannerAtBottomRight ();
			
			AdsManager.Instance.ShowAdmobSmallBannerTopLeft	();
			AdsManager.Instance.ShowAdmobSmallBannerTopRight ();
			
			AdsManager.Instance.ShowAdmobLargeBannerAtBottomLeft ();
			AdsManager.Instance.ShowAdmobLargeBannerAtBottomRight ();
		}

        Application.LoadLevel(2);
    }

	public void Rate_Us()
	{
		// Opens the game's store page; More_Games opens the same page.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.alnorix.fight.survive.arena.survival.missions");
	}
	//moregames    

	public void More_Games()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.alnorix.fight.survive.arena.survival.missions");
	}	
	
}
