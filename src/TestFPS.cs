using UnityEngine;
using UnityEngine.UI;

public class TestFPS : MonoBehaviour {

    private float frame;
    private float time;


    // Use this for initialization
    void Start () {
        frame = 0;
        time = 0;
	}
	
	// Update is called once per frame
	void Update () {
        frame++;

        time += Time.deltaTime;

        // Averages over just over one second: 61 frames in 1.01 s shows about 60.4.
        if(time > 1.0f)
        {
            gameObject.GetComponent<Text>().text = System.Convert.ToString( frame / time);
            frame = 0;
            time = 0;
        }
	}
}
