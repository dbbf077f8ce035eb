using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share the stand-in's static scene, so the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {
	public JobTests () {
		Engine.Clear ();
	}

	[Fact]
	public void CityIsBuiltAtStart () {
		new GameObject ().AddComponent<CubeGenerator> ();
		Engine.Frame ();
		var cubes = GameObject.FindGameObjectsWithTag ("Building");
		Assert.Equal (140, cubes.Length);
		foreach (var cube in cubes) {
			Assert.Equal ("Diffuse", cube.GetComponent<Renderer> ().material.shader.name);
			Assert.Equal (50, cube.GetComponent<Rigidbody> ().mass);
			var position = cube.transform.position;
			var scale = cube.transform.localScale;
			Assert.Equal (0, position.y - scale.y / 2, 4);
			Assert.InRange (scale.y, 2.5f, 7);
			Assert.InRange (scale.x, 1, 2);
			Assert.InRange (scale.z, 1, 2);
			Assert.InRange (position.x, -50, 49);
			Assert.InRange (position.z, -50, 49);
		}
	}
}
