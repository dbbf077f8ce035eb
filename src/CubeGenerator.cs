/*
 * Scatters 140 randomly coloured, randomly sized cubes tagged Building over the ground when the
 * scene starts. Each cube gets a 50-mass Rigidbody so collisions can push it.
 */
using UnityEngine;

public class CubeGenerator : MonoBehaviour {

	public int rangeX;
	public int rangeZ;
	public CubeGenerator () {
	rangeX = 50;
	rangeZ = 50;

	}
	public virtual void Start () {
		for (int i = 0; i < 140; i++) {
			var cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
			cube.gameObject.tag = "Building";
			var randomColor = new Color (Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f));
			// Swaps the material's shader before setting the colour.
			cube.GetComponent<Renderer>().material.shader = Shader.Find ("Diffuse");
			cube.GetComponent<Renderer>().material.color = randomColor;
			var rb = (Rigidbody)cube.gameObject.AddComponent (typeof(Rigidbody));
			rb.mass = 50;
			var height = Random.Range (2.5f, 7);			
			// Int Random.Range(1, 3) yields 1 or 2, so footprints are 1 or 2 units wide and deep.
			cube.transform.localScale =  new Vector3 (Random.Range (1, 3), height, Random.Range (1, 3));
			// Int Random.Range excludes the max, so x and z fall in -50..49 with the default
			// ranges.
			var x = Random.Range (-rangeX, rangeX);
			var z = Random.Range (-rangeZ, rangeZ);
			// The primitive is one unit tall and centred, so lifting it by half its height puts
			// its base on y = 0; for example, height 6 is placed at y = 3.
			cube.transform.position = new Vector3 (x, height/2, z);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
				
	}

	public virtual void Main () {
	}
}
