/*
 * A seek list entry: Init stores the target user and seek kind and shows or hides the entry from
 * the user's status, OnClick checks the remaining count for that kind and sends a seek request,
 * and the static SetSeekedState later hides whichever entry was clicked last. The clicked entry is
 * kept in one static field, so only the most recent click is hidden.
 */
using UnityEngine;

public class BtSeekItem : MonoBehaviour 
{	
	uint muiSeekUserId;
	SeekType mSeekType;
	/// <summary>
	/// Remembers the last clicked item so SetSeekedState can hide it once the server confirms the
	/// visit.
	/// </summary>
	public static GameObject mObjCurItem;
	bool bVisit;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void Init(SeekType type,UserInfo info)
	{
		muiSeekUserId = info.dwUserID;
		
		mSeekType = type;
		
		// Status 0 clears bVisit and status 1 sets it; any other value leaves it as it was.
		if(info.iStatus == 0)
		{
			bVisit = false;
		}
		else if(info.iStatus == 1)
		{
			bVisit = true;
		}
		if(bVisit)
		{
			gameObject.GetComponent<UIImageButton>().gameObject.SetActive(false);
		}
		else
		{
			gameObject.GetComponent<UIImageButton>().gameObject.SetActive(true);
		}
	}		
	
	void OnClick()
	{
		C_SeekData seekData = (C_SeekData)PlayerData.GlobalData[(int)DATA_ID_INDEX.SEEK];

		mObjCurItem = this.gameObject;
		CMD_G_Seek seek = new CMD_G_Seek();
		
		seek.dwUserID = TownMain.GetMasterInfo().dwUserID;
		seek.dwFID = muiSeekUserId;
		
		byte[] bytes = Converter.Struct2Bytes (seek);

		if(mSeekType == SeekType.SeekType_Friend)
		{
			G_ValueRange kSeekRange = new G_ValueRange();
			ScriptInfo.GetValueRange(4507,ref kSeekRange);
			
			// Remaining goodwill seeks are the range maximum minus uses so far: with a maximum of
			// 5 and 5 used, 0 remains and nothing is sent.
			if(kSeekRange.fMaxVal - seekData.iGoodWillTimes <= 0)
			{
				Toast.Show("善意探访次数不足！");
				return;
			}
			
			HandleGameNetMessage.SendNetData(bytes,CMD_GAME.MAIN_G_SEEK,CMD_GAME.SUB_G_SEEK_GOODWILL);
		}
		else if(mSeekType == SeekType.SeekType_Spite)
		{
			G_ValueRange kSeekRange = new G_ValueRange();
			ScriptInfo.GetValueRange(4508,ref kSeekRange);
			
			// Spite seeks allow the maximum plus iAddSpiteTimes, so a maximum of 3 plus 1 added
			// with 4 used gives 0 and is refused.
			if((kSeekRange.fMaxVal + seekData.iAddSpiteTimes) - seekData.iSpiteTimes <= 0)
			{
				Toast.Show("恶意探访次数不足！");
				return;
			}
			
			HandleGameNetMessage.SendNetData(bytes,CMD_GAME.MAIN_G_SEEK,CMD_GAME.SUB_G_SEEK_SPITE);
		}
	}
	
	public static void SetSeekedState()
	{
		if(mObjCurItem != null)
		{
			mObjCurItem.SetActive(false);
			mObjCurItem = null;
		}
	}
}
