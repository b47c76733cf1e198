/*
 * Turns the camera rig and handles pointer input. Each unpaused frame the rig's yaw creeps by 0.05
 * degrees. A press raycasts through the cursor to launch missiles at enemies, collect research
 * icons and click warning icons. Holding the button keeps firing and drags the yaw with the
 * cursor.
 */
using UnityEngine;

public class Camera_Handle : MonoBehaviour
{
    public Transform m_CameraMoveTool;

    Vector3 m_StartPosition;
    Vector3 m_StartRotation;

    float m_MissileLaunchTime = 0;

    void Start()
    {
        Input.multiTouchEnabled = false;
    }

    void Update()
    {
        if ( GameManager.instance.m_isPause )
            return;
        // 카메라 자동 회전
        Vector3 _Rotation = m_CameraMoveTool.localEulerAngles;
        _Rotation.y += 0.05f;
        m_CameraMoveTool.localEulerAngles = _Rotation;


        if ( Input.GetMouseButtonDown( 0 ) )
        {
            // The press position and the rig's rotation are the baseline that the drag below
            // measures from.
            m_StartPosition = Input.mousePosition;
            m_StartRotation = m_CameraMoveTool.transform.localEulerAngles;

            // 마우스 클릭 지점에 오브젝트가 있는지 확인
            Ray ray = GetComponent<Camera>().ScreenPointToRay( Input.mousePosition );
            // RaycastAll returns every collider along the ray, so each stacked enemy under the
            // cursor gets a missile on press.
            RaycastHit[] hit = Physics.RaycastAll( ray, Mathf.Infinity );

            for ( int i = 0; i < hit.Length; i++ )
            {
                string tag = hit[i].collider.gameObject.tag;
                if ( tag == "Meteor" || tag == "UFO" || tag == "AlienBattleShip" || tag == "Monster" || tag.Equals( "Slime" ) )
                {
                    GameManager.instance.LaunchMissile( hit[i].transform );
                    // Resetting the timer makes the first held-button repeat wait a full 0.2
                    // seconds after this shot.
                    m_MissileLaunchTime = 0;
                }
                if ( tag == "ResearchIcon" )
                {
                    ResearchIcon _icon = hit[i].transform.GetComponent<ResearchIcon>();
                    GameManager.instance.getResearchPoint( _icon.m_Value );

                    hit[i].transform.SendMessage( "OnClick" );
                    GameManager.instance.m_Touchs[1].gameObject.SetActive( false );
                }
                if ( tag.Equals( "WarmingIcon" ) )
                {
                    hit[i].transform.SendMessage( "OnClick" );
                }

            }
        }

        if ( Input.GetMouseButton( 0 ) )
        {
            bool isAttack = false;

            m_MissileLaunchTime += Time.deltaTime;
            // 마우스 클릭 지점에 오브젝트가 있는지 확인
            Ray ray = GetComponent<Camera>().ScreenPointToRay( Input.mousePosition );
            RaycastHit[] hit = Physics.RaycastAll( ray, Mathf.Infinity );

            for ( int i = 0; i < hit.Length; i++ )
            {
                string tag = hit[i].collider.gameObject.tag;
                if ( tag == "Meteor" || tag == "UFO" || tag == "AlienBattleShip" || tag == "Monster" || tag.Equals( "Slime" ) )
                {
                    isAttack = true;
                    // The timer resets on the first enemy hit, so later hits in the same loop are
                    // skipped and holding fires at most one missile per 0.2 seconds.
                    if ( m_MissileLaunchTime > 0.2f )
                    {
                        m_MissileLaunchTime = 0;
                        GameManager.instance.LaunchMissile( hit[i].transform );
                    }
                }
            }

            if ( m_StartPosition.x != Input.mousePosition.x && Input.touchCount <= 1 )
            {
                _Rotation = m_CameraMoveTool.transform.localEulerAngles;
                // Yaw follows the cursor at half a degree per pixel from the press baseline, so
                // dragging 100 pixels right adds 50 degrees and replaces the automatic step for
                // this frame.
                _Rotation.y = m_StartRotation.y - ( ( m_StartPosition.x - Input.mousePosition.x ) / 2 );
                m_CameraMoveTool.transform.localEulerAngles = _Rotation;
            }

        }



        if ( Input.GetMouseButtonUp( 0 ) )
        {
        }

    }


}
