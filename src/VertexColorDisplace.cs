/*
 * Each frame, pushes animated floats to an assigned material: three channel intensities follow
 * sine waves shifted per channel and scaled by displaceScale, and a brightness offset climbs and
 * wraps.
 */
using UnityEngine;



public class VertexColorDisplace : MonoBehaviour {
		public float displaceScale;
		public float displaceSpeed;
		public float rOffset;
		public float gOffset;
		public float bOffset;
		public float brightSpeed;
		private float rDisplace;
		private float gDisplace;
		private float bDisplace;
		private float timer;
		private float brightOffset;
	public Material displaceMaterial;

	void Awake(){

		}
	void Update (){
		// Without a material nothing advances, so both timers pause until one is set.
		if(displaceMaterial){
			timer += Time.smoothDeltaTime * displaceSpeed;
			brightOffset += Time.deltaTime * brightSpeed;
			// Subtracting one keeps the overshoot, so 1.03 becomes 0.03 rather than 0.
			if (brightOffset >= 1) {
				brightOffset--;
			}

			rDisplace = Mathf.Sin(timer + rOffset);
			gDisplace = Mathf.Sin(timer + gOffset);
			bDisplace = Mathf.Sin(timer + bOffset);
				//material properties
			displaceMaterial.SetFloat("_RIntensity", rDisplace * displaceScale);
			displaceMaterial.SetFloat("_GIntensity", gDisplace * displaceScale);
			displaceMaterial.SetFloat("_BIntensity", bDisplace * displaceScale);
			displaceMaterial.SetFloat("_BrightTexOffset", brightOffset);
			}


		}
	}
