/*
 * Switches on every non-null entry of to_activate whenever this component becomes enabled.
 */
using UnityEngine;

public class UIActivateOthersWhenActive : MonoBehaviour
{
    public GameObject[] to_activate;
    
    void OnEnable()
    {
        foreach( GameObject obj in to_activate )
        {
            if( obj )
                obj.SetActive( true );
        }
    }
}
