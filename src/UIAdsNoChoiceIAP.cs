using UnityEngine;

//Same window with a shop button (calls GameController.ShowIAPWorldWindow)
public class UIAdsNoChoiceIAP : UIAdsNoChoice {
}
