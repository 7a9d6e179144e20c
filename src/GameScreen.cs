/*
 * Base for screens: subclasses override Initialize and use initialized so their setup runs only
 * once.
 */
using UnityEngine;

public class GameScreen : MonoBehaviour {
    protected bool initialized;

	public virtual void Initialize () {
        
	}
}
