/*
 * Scatters random dirt, stone and gold ore blocks around this object once, at start.
 */
using UnityEngine;

public class dirt_spawner : MonoBehaviour {

    // Use this for initialization
    public Transform dirt, stone, gold_ore;
	void Start () {
        System.Random Crandom = new System.Random(System.Guid.NewGuid().GetHashCode());

        // Next excludes its upper bound, so 20 to 49 rounds run. Each round makes one object of
        // every kind, which gives 60 to 147 objects in all.
        int count = Crandom.Next(20, 50);
        for (int i = 0; i < count; i++)
        {
            Transform staticStone = Instantiate(stone);
            Transform staticGold_ore = Instantiate(gold_ore);
            Transform staticDirt = Instantiate(dirt);

            staticDirt.parent = transform;
            staticStone.parent = transform;
            staticGold_ore.parent = transform;

            // Positions are whole numbers relative to this object: x and z from -25 to 24, and y
            // from -10 to 14.
            staticDirt.localPosition = new Vector3(Crandom.Next(-25, 25), Crandom.Next(-10, 15), Crandom.Next(-25, 25));
            staticStone.localPosition = new Vector3(Crandom.Next(-25, 25), Crandom.Next(-10, 15), Crandom.Next(-25, 25));
            staticGold_ore.localPosition = new Vector3(Crandom.Next(-25, 25), Crandom.Next(-10, 15), Crandom.Next(-25, 25));
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
