/*
 * Implements an on-screen keyboard for the player's name. Start loads the saved "Player_Name" and
 * lowercases the key labels; Change_Case switches them between cases. Add_Value appends the label
 * of the pressed key's "Text" child, so typed letters follow the current case. Done saves the name
 * and hides the panel, while Close hides it without saving.
 */
using UnityEngine;

public class Player_Name_Script : MonoBehaviour {

    public UnityEngine.UI.InputField Text_Name;
    public UnityEngine.UI.Text[] Keywords;
    /// <summary>
    /// True while the key labels are lowercase.
    /// </summary>
    bool LC_Chk = true;
	// Use this for initialization
	void Start () 
    {
        Text_Name.text = PlayerPrefs.GetString("Player_Name");
        To_Lower_Case();
	}

    public void Change_Case()
    {
        if (LC_Chk)
        {
            To_Upper_Case();
            LC_Chk = false;
        }
        else
        {
            LC_Chk = true;
            To_Lower_Case();
        }
    }

    public void To_Lower_Case()
    {
        foreach (UnityEngine.UI.Text Child in Keywords)
        {
            Child.text = Child.text.ToLower();
        }
    }


    public void To_Upper_Case()
    {
        foreach (UnityEngine.UI.Text Child in Keywords)
        {
            Child.text = Child.text.ToUpper();
        }
    }

    public void Add_Value(GameObject btn)
    {
        Text_Name.text += btn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text;
    }

    public void Add_Space()
    {
        Text_Name.text += " ";
    }

    public void Back_Space()
    {
        // Remove(Length - 1) on an empty name would throw, so this guard makes Back_Space do
        // nothing on an empty name.
        if(Text_Name.text.Length > 0)
          Text_Name.text = Text_Name.text.Remove(Text_Name.text.Length -1);
    }

    public void Done()
    {
        gameObject.SetActive(false);
        PlayerPrefs.SetString("Player_Name", Text_Name.text);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
    
	// Update is called once per frame
	void Update () 
    {
	
	}
}
