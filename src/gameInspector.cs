/*
 * UI references of game that the state and mode setters and the stage logic switch on or off.
 */
using UnityEngine;

public partial class game{
	public GameObject ui_play;
	public GameObject ui_result;
	public menuManager mm_main;
    public menuManager mm_play;

    public GameObject ui_ready;
    public GameObject ui_playing;
    public GameObject ui_buttonSet;
    public GameObject ui_buttonSet2;
    public GameObject ui_coin;

}
