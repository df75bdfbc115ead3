/*
 * Shows finger gesture hints while the player's target level is below 3. Each frame it hides every
 * hint unless the mouse button is held during live, unpaused play with the sun not controlled.
 * Otherwise it picks one hint set from the sun's state: one finger down while the sun's particles
 * are on, one finger up when neither effect is on, or two fingers during the big flame. Each bool
 * flag mirrors whether its hint objects are visible, so a branch only fires on a change.
 */
using UnityEngine;

public class Guide : MonoBehaviour{
    private GameController GC;

    private bool overlevel;
    private bool OnefingerUp;
    private bool OnefingerDown;
    private bool TwofingerDown;

    public GameObject OnefingerOB;
    public GameObject OnefingerUpOB;
    public GameObject OnefingerDownOB;
    public GameObject TwofingerOB;
    public GameObject TwofingerDownOB;

    private void Start(){
        TwofingerOB.SetActive(false);
        OnefingerOB.SetActive(false);
        OnefingerUpOB.SetActive(false);
        OnefingerDownOB.SetActive(false);
        TwofingerDownOB.SetActive(false);

        // Needs an object named GameController in the scene.
        GC = GameObject.Find("GameController").GetComponent<GameController>();
    }

    private void Update(){
        if(GC.userTargetLevel < 3){

            if(overlevel){
                overlevel = false;
            }

            if(!Input.GetMouseButton(0) || GC.hardPause || GC.showingModalWindow || Time.timeScale == 0 || !GC.gameon || GC.sun.controlled) {
                OnefingerDownOB.SetActive(false);
                OnefingerOB.SetActive(false);
                OnefingerUpOB.SetActive(false);
                OnefingerDown = false;
                OnefingerUp = false;

                TwofingerOB.SetActive(false);
                TwofingerDownOB.SetActive(false);
                TwofingerDown = false;
                return;
            }

            // Skipped while the two-finger hint shows, so the big-flame hint stays up instead of
            // being replaced by the one-finger-down hint until a reset.
            if(GC.sun.sunPsOn && !OnefingerDown && !TwofingerDown){
                OnefingerDownOB.SetActive(true);
                OnefingerOB.SetActive(true);
                OnefingerUpOB.SetActive(false);
                OnefingerDown = true;
                OnefingerUp = false;
            }else if(Input.GetMouseButton(0) && !GC.sun.sunPsOn && !OnefingerUp && !GC.sun.bigFlamePsOn){
                OnefingerOB.SetActive(true);
                OnefingerDownOB.SetActive(false);
                OnefingerUpOB.SetActive(true);
                OnefingerUp = true;
                OnefingerDown = false;
                TwofingerDown = false;
                TwofingerOB.SetActive(false);
                TwofingerDownOB.SetActive(false);
            }else if(GC.sun.bigFlamePsOn && !TwofingerDown){
                OnefingerOB.SetActive(false);
                OnefingerDownOB.SetActive(false);
                OnefingerUpOB.SetActive(false);
                OnefingerDown = false;
                OnefingerUp = false;
                TwofingerDown = true;
                TwofingerOB.SetActive(true);
                TwofingerDownOB.SetActive(true);
            }
        }else if(!overlevel){
            overlevel = true;
            OnefingerDownOB.SetActive(false);
            OnefingerOB.SetActive(false);
            OnefingerUpOB.SetActive(false);
            OnefingerDown = false;
            OnefingerUp = false;

            TwofingerOB.SetActive(false);
            TwofingerDownOB.SetActive(false);
            TwofingerDown = false;
        }
    }
}
