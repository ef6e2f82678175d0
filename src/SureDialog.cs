/*
 * Confirmation dialog that plays the show sound when it starts; a click plays the click sound and
 * ends puzzle "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class SureDialog : MonoBehaviour {

    public Text buttonText0;
    public Text buttonText1;
    
    void Start () {
        Dialogs.current.PlayShowAudio();
    }
	
	public void OnButtonClicked () {
        Dialogs.current.PlayClickAudio();
        Puzzle.current.EndPuzzle("0");
    }
}
