/*
 * Its Destroy method returns the game object to the pool through OPManager.
 */
using UnityEngine;

public class IconSelect : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void Destroy()
    {
        OPManager.Release<IconSelect>(this.gameObject);
    }
}
