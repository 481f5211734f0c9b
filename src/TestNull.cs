using UnityEngine;

public class TestNull : MonoBehaviour {
    private GameObject go;
	// Use this for initialization
	void Start ()
    {
        go = gameObject;
	}
	
	// Update is called once per frame
	void Update ()
    {
        int a = 0;
	    // Times ten thousand null checks on a Unity object every frame.
	    for (int i = 0; i < 10000; i++)
        {
            if(go == null)
            {
                a = 1;
            }
        
        }
	}
}
