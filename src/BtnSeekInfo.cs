/*
 * Fills a player row with name and level, shows the seek marker only for status 1, and on click
 * passes the player's id to WndMasterInfo.SendMessage.
 */
using UnityEngine;

public class BtnSeekInfo : MonoBehaviour 
{	
	public UISprite mSpSeekBg;
	public UILabel mLbSeek;
	
	UserInfo m_Player;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetPlayerInfo(UserInfo player,int index)
	{
		m_Player = player;
		
		transform.FindChild("LabelName").GetComponent<UILabel>().text = m_Player.cUserName;
		
		// Shows, for example, "Lv.12" for level 12.
		transform.FindChild("LabelLevel").GetComponent<UILabel>().text = "Lv."+m_Player.iLevel;

		if(m_Player.iStatus == 1)
		{
			mSpSeekBg.gameObject.SetActive(true);
			mLbSeek.gameObject.SetActive(true);
		}
		else
		{
			mSpSeekBg.gameObject.SetActive(false);
			mLbSeek.gameObject.SetActive(false);
		}
	}
	
	void OnClick()
	{
		WndMasterInfo.SendMessage(m_Player.dwUserID, false);
	}
}
