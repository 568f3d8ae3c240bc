using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// separate script as component of a manager for additional declaration    

public class ManagersThatResizeStuff : MonoBehaviour{

	// second in hierarchy, fitted to a 32px grid: if less than x pixels left over, make border smaller
	public void makeRectfit32(GameObject thetarget, int makesmallerthreshold) {
        float fixedxpadding_1 = 0f;
        float fixedxpadding_2 = 0f;
        float fixedypadding_1 = 0f;
        float fixedypadding_2 = 0f;
        float diffx_screen = 0f + thetarget.transform.GetComponent<RectTransform>().rect.width;
        float padx = diffx_screen - ((int) (diffx_screen / 32f) * 32);
		// A width leftover below the threshold shrinks the panel to the grid. Otherwise it grows
		// to the next multiple. Example: width 650 leaves 10. With threshold 2, the offsets are
		// -11 each side, so the width becomes 672.
		if (padx < makesmallerthreshold) {     			// less 
  			fixedxpadding_1 = padx / 2;
        	fixedxpadding_2 = padx / 2;
		}
		else {								// more
       		fixedxpadding_1 = (0-32f + padx) / 2;
        	fixedxpadding_2 = (0-32f + padx) / 2;
		}
        float diffy_screen = 0f + thetarget.transform.GetComponent<RectTransform>().rect.height;
        float pady = diffy_screen - ((int) (diffy_screen / 32f) * 32);
		// Height uses a fixed 5px threshold, not makesmallerthreshold. Example: height 485 leaves
		// 5, so it grows to 512.
		if (pady < 5f) {     			// less
  			fixedypadding_1 = pady / 2;
        	fixedypadding_2 = pady / 2;
		}
		else {								// more
       		fixedypadding_1 = (0-32f + pady) / 2;
        	fixedypadding_2 = (0-32f + pady) / 2;
		}
        RectTransform rectTransform = thetarget.transform.GetComponent<RectTransform>();
        // offsetMax is negated so that a positive padding moves both edges inward and a negative
        // one moves them outward.
        rectTransform.offsetMin = new Vector2(fixedxpadding_1, fixedypadding_2);
        rectTransform.offsetMax = new Vector2(-fixedxpadding_2, -fixedypadding_1);
    }
    
    void Start() { 
    }
   
    void Update() {

    }

}
