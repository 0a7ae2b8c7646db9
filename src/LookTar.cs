using UnityEngine;

public class LookTar : MonoBehaviour {

    public Transform _Tar;

	// Update is called once per frame
	void Update () {
        transform.LookAt(_Tar);
	}
}
