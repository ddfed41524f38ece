using UnityEngine;

public class Viking_Shield : MonoBehaviour {
    public Transform shield;
    System.Random rnd = new System.Random(); //Random number generator.
    // Use this for initialization
    void Start() {
        // Seeds from a new Guid so instances created together do not share a time-based seed; rnd
        // is never used.
        var rng = new System.Random(System.Guid.NewGuid().GetHashCode());
        int i = 0;
        // The upper bound of Next is exclusive, so 20 to 49 shields.
        int j = rng.Next(20, 50); //Create a random number between 20-49
        while(i < j) { //Create shields scattered in a cube around the object.
            i++;
            Transform shield_copy = Instantiate(shield);
            shield_copy.parent = transform;
            // Integer coordinates from -25 to 24 on each axis, relative to this object.
            shield_copy.localPosition = new Vector3(rng.Next(-25, 25), rng.Next(-25, 25), rng.Next(-25, 25));
        }
    }

    // Update is called once per frame
    void Update() {
    }
}
