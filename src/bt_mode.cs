/*
 * Each click advances to the next sprite in spr_bt, wrapping to the first. It then sets game mode
 * to basic at index 0 or vs at index 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_mode : MonoBehaviour {
    public game game;
    public Sprite[] spr_bt;
    public Image img;

    int stateNum;

    public void onClick()
    {
        stateNum++;

        if (stateNum > spr_bt.Length - 1)
        {
            stateNum = 0;
        }

        img.sprite = spr_bt[stateNum];

        // An index above 1 changes only the sprite, because the switch has no case for it.
        switch (stateNum)
        {
            case 0:
                game.modeSt = modeEn.basic;
                break;
            case 1:
                game.modeSt = modeEn.vs;
                break;
        }
    }
}
