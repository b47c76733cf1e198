/*
 * Fills the title, description and stats labels from positional entries of a JSON node, then hides
 * its own object when clicked.
 */
using UnityEngine;
using SimpleJSON;
public class StartBoostPopup : MonoBehaviour {
	public UILabel m_Title;
	public UILabel m_Desc;
	public UILabel m_Text;

	// Use this for initialization
		void Start () {
	}

	// Update is called once per frame
		void Update () {
	}

	public void setNode (JSONNode node){
		// An entry at index 2 equal to 2 appends "(H)" to the title.
		m_Title.text = node [0].Value + (node[2].AsInt == 2 ? "(H)":string.Empty);
		m_Desc.text = node [1].Value;
		m_Text.text = string.Format( DataManager.instance.m_GameDataList["STARTBOOSTERTEXT"], node[3].AsInt, node[4].AsInt, node[5].AsInt);
	}

	public void OnClick(){
		this.gameObject.SetActive( false );
	}
}
