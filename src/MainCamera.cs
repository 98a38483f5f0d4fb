/*
 * Keeps one static camera instance and stores its position at Start; ShakeCamera runs a coroutine
 * that swings the camera's x back and forth, then restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCamera : MonoBehaviour {

    private Vector3 originposition;
    public static MainCamera instance;

    public MainCamera() {
    }

    private void Awake() {
        // The first instance to wake becomes the shared one.
        if (instance == null) {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start() {
        this.originposition = this.transform.position;
    }

    // Update is called once per frame
    void Update() {

    }

    public void ShakeCamera() {
        StartCoroutine(this.shakecamera());
    }

    private IEnumerator shakecamera() {
        // Each pass moves x to i, then to i minus 0.03 (e.g. 0.01, then -0.02), waiting about five
        // frames before each move.
        for (float i = 0.01f; i < 0.04f; i += 0.01f) {
            yield return new WaitForSeconds(5f * Time.deltaTime);
            this.transform.localPosition = new Vector3(i, this.originposition.y, this.originposition.z);
            yield return new WaitForSeconds(5f * Time.deltaTime);
            this.transform.localPosition = new Vector3(-0.03f + i, this.originposition.y, this.originposition.z);
        }
        // The shake ends back at the position stored in Start.
        this.transform.localPosition = this.originposition;
    }
}
