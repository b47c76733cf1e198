/*
 * Builds research slots from the data list, places each in the grid by its row and column, and
 * keeps them in a list. On start it adds only the slots whose prerequisite level has been reached.
 * setPreResearchSeccess later adds newly unlocked slots and skips any already listed. Start and
 * OnEnable show a tutorial arrow while tutorial counter 3 is below 1; OnEnable waits for Start
 * through m_isSetting.
 */
using UnityEngine;
using System.Collections.Generic;
public class Research_UI : MonoBehaviour {

	private const float GAP = 70f;
	private const float EVENNUMBER = 35f;
	public GameObject m_Select;
	public Transform m_Grid;
	public UILabel m_Research_Need;
	public UILabel m_Desc;
	public UILabel m_Cost;
	public UILabel m_lbName;
	private List<ResearchSlot> m_ResearchSlotList = new List<ResearchSlot>();

	private bool m_isSetting;
	// Use this for initialization
	void Start () {
		if(DataManager.instance.m_ResearchList.Count > 0){
			for (int i = 0; i < DataManager.instance.m_ResearchList.Count; i++) {
				if(isPreResearchSuccess(DataManager.instance.m_ResearchList[i])){
					addSlot(DataManager.instance.m_ResearchList[i], i);
				}
			}
		}
		// The label's authored text is used as the lookup key and is replaced by the table value.
		m_Research_Need.text = DataManager.instance.m_GameDataList [m_Research_Need.text];
		m_isSetting = true;
		if( GameManager.instance.m_TutoCount[3] < 1 ){
			GameManager.instance.TutoArrowSetting2( 0 );
		}
	}

	void OnEnable(){
		if( GameManager.instance.m_TutoCount[3] < 1 && m_isSetting ){
			GameManager.instance.TutoArrowSetting2( 0 );
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void addSlot(DataManager.Research research, int slot){
		GameObject slotObj = Instantiate(Resources.Load("ResearchSlot")) as GameObject;
	
		slotObj.transform.parent = m_Grid;
		slotObj.transform.localPosition = getPosition( research.Ui_Position_X, research.Ui_Position_Y);
		slotObj.transform.localScale = Vector3.one;
		
		slotObj.GetComponent<ResearchSlot> ().setResearch (research, slot);

		m_ResearchSlotList.Add (slotObj.GetComponent<ResearchSlot> ());
	}

	/// <summary>
	/// x is the row and y the column, both counted from 1. For example, x=2 and y=3 gives (140+35,
	/// -70) = (175, -70), so even rows shift half a gap right to stagger the grid.
	/// </summary>
	public Vector3 getPosition(int x, int y){
		Vector3 pos = new Vector3();
		//x랑 y가 index임
		pos.x = (y - 1) * GAP;
		pos.y = (x - 1) * -GAP;

		if(x % 2 == 0){
			pos.x+=EVENNUMBER; 
		}

		return pos;
	}

	private void Close(){
		this.gameObject.SetActive( false );
	}
	private void setClose(){
		AudioManager.Instance.PlayOneShot("es_ui_close");
		this.animation.Play ("Research_Close");
	}

	public bool isPreResearchSuccess(DataManager.Research research){
		string preResearchName = research.Pre_Research_Name;
		int level = GameManager.instance.getResearchLevel(preResearchName);

		if(level >= research.Pre_Research_Level){
			return true;
		}

		return false;
	}

	public bool isAddResearchSlot(DataManager.Research research){
		for (int i = 0; i < m_ResearchSlotList.Count; i++) {
			// Compares by reference against the stored research entry.
			if(m_ResearchSlotList[i].m_ResearchInfo == research){
				return false;
			}
		}
		return true;
	}

	public void setPreResearchSeccess(){
		for (int i = 0; i < DataManager.instance.m_ResearchList.Count; i++) {
			// Entries with a required level of 0 are skipped here, and isAddResearchSlot prevents
			// duplicates.
			if(DataManager.instance.m_ResearchList[i].Pre_Research_Level > 0 && 
			   isPreResearchSuccess(DataManager.instance.m_ResearchList[i]) && 
			   isAddResearchSlot(DataManager.instance.m_ResearchList[i])){

				addSlot(DataManager.instance.m_ResearchList[i], i);
			}
		}	
	}

	public Transform TutoSlot(){
		for (int i = 0; i < m_ResearchSlotList.Count; i++) {
			// Returns the first METEORITE slot, or null if it has not been added yet.
			if(m_ResearchSlotList[i].m_ResearchInfo.Research_Name.Equals("METEORITE")){
				return m_ResearchSlotList[i].transform; 
			}
		}
		return null;
		
	}

}
