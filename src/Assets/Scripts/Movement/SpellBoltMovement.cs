using UnityEngine;

public class SpellBoltMovement : MonoBehaviour {

    public float lifeTime = 10f;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        // Moves 16 units per second along the bolt's own forward axis, independent of frame rate.
        transform.Translate(Vector3.forward * Time.deltaTime * 16);
        // Counts down real time, so the bolt despawns after lifeTime seconds.
        lifeTime-= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnGUI()
    {
       
    }

}
