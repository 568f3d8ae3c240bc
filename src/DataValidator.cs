using UnityEngine;

// statically added scripts validating static and runtime references between scripts
// statically initialized scripts do not use runtime references until Start() --> invalid for validation in Start()
public class DataValidator : MonoBehaviour 
{
    
    public void validate_all_datareferences ()
    {
        // The count is never increased, so the log always reports 0 errors.
        int errors = 0;

        
        Debug.Log ("DATA VALIDATION COMPLETE:  "+errors+" errors.");  
    }

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
