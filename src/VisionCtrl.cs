/*
 * Fades objects tagged with GameManager.tagStrings[3] while they are inside this trigger and
 * restores them when they leave. Set_Transparent saves each shared material's color and shader in
 * m_HitList, keyed by renderer, then swaps in a transparent shader at 0.3 alpha. Set_Untransparent
 * writes the saved values back and removes the entry. Because shared materials are edited, every
 * renderer that uses them changes too.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisionCtrl : MonoBehaviour {

	/// <summary>
	/// Saves each material's original color and shader so they can be put back; sized for the
	/// renderer's materials.
	/// </summary>
	public class RenderHitRef {
		public Color[] srcColors;
		public Shader[] srcShaders;

		public RenderHitRef (int materialCount) {
			srcColors = new Color[materialCount];
			srcShaders = new Shader[materialCount];
		}
	}

	Dictionary<Renderer, RenderHitRef> m_HitList = new Dictionary<Renderer, RenderHitRef>();
	/// <summary>
	/// Scratch out-target for TryGetValue, read only right after each lookup.
	/// </summary>
	RenderHitRef tempRefOut;

	private string strColor = "_Color";
	private string strShader = "Transparent/Diffuse";

	void OnTriggerEnter(Collider other) {

		if (other.gameObject.CompareTag (GameManager.tagStrings [3])) {
			Renderer tRenderer = other.transform.GetComponent<Renderer> ();

			if (tRenderer) {

				Set_Transparent (tRenderer);

			}
		}
	}

	void OnTriggerExit(Collider other) {

		if (other.gameObject.CompareTag (GameManager.tagStrings[3])) {
			Renderer tRenderer = other.transform.GetComponent<Renderer> ();

			if (tRenderer) {

				Set_Untransparent (tRenderer);

			}
		}
	}

	void Set_Transparent (Renderer renderer) {
        RenderHitRef myref = new RenderHitRef (renderer.sharedMaterials.Length);


		// A renderer that is already faded is skipped, so its saved originals are not overwritten
		// by faded values.
		if (m_HitList.TryGetValue (renderer, out tempRefOut))
		{
			Debug.LogWarning ("renderer exists in dictionary." + renderer.name);
			return;
		}

		// Added before the loop, so the scan below also meets this entry and skips it by
		// reference.
		m_HitList.Add (renderer, myref);


		for (int i = 0; i < renderer.sharedMaterials.Length; i++) {
			if (renderer.sharedMaterials [i].HasProperty (strColor)) {
				myref.srcColors [i] = renderer.sharedMaterials [i].color;
			} else {
				// No colour to keep: the faded material shows its own texture untinted.
				myref.srcColors [i] = Color.white;
			}
			myref.srcShaders [i] = renderer.sharedMaterials [i].shader;
			// A material that another renderer inside has faded already keeps that renderer's originals.
			foreach (KeyValuePair<Renderer, RenderHitRef> hit in m_HitList) {
				int j = System.Array.IndexOf (hit.Key.sharedMaterials, renderer.sharedMaterials [i]);
				if (j >= 0 && hit.Value != myref) {
					myref.srcColors [i] = hit.Value.srcColors [j];
					myref.srcShaders [i] = hit.Value.srcShaders [j];
				}
			}
			renderer.sharedMaterials [i].shader = Shader.Find (strShader);
            Color tColor = myref.srcColors[i];
            // Keeps the saved RGB and changes only alpha, so a material saved as white becomes
            // white at 0.3.
            tColor.a = 0.3f;
			renderer.sharedMaterials [i].color = tColor;
		}
	}

	void Set_Untransparent (Renderer renderer) {

		if (m_HitList.TryGetValue (renderer, out tempRefOut)) {



			// Saved arrays are indexed by material position, matching the order recorded on entry.
			for (int i = 0; i < renderer.sharedMaterials.Length; i++) {
				if (renderer.sharedMaterials [i].HasProperty (strColor)) {
					renderer.sharedMaterials [i].color = tempRefOut.srcColors [i];
				}
				renderer.sharedMaterials [i].shader = tempRefOut.srcShaders [i];
			}

			m_HitList.Remove (renderer);

		}

	}

}
