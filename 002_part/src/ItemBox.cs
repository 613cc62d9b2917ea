/*
 * Each enable shows the item window and calls MoveForAppear a frame later. It then waits until the
 * window is inactive and deactivates this object and its children.
 */
using UnityEngine;
using System.Collections;

public class ItemBox : MonoBehaviour {
    public Item_window_action item_window;

    void OnEnable() {
        StartCoroutine( Flow() );
    }

    IEnumerator Flow() {
        item_window.gameObject.active = true;
        yield return new WaitForEndOfFrame();
        item_window.MoveForAppear();
        while( item_window.gameObject.active ) {
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActiveRecursively( false );
    }
}
