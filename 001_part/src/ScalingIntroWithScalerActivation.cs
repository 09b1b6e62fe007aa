/*
 * Keeps targetScalers disabled while the inherited intro scale curve plays, and enables them each
 * fixed step once curve.Off is true.
 */
using UnityEngine;

public class ScalingIntroWithScalerActivation : IntroScale
{
		public Scaler[] targetScalers;

		void Awake ()
		{
				ToggleScalers (false);
				startScale = transform.localScale;
				Reset ();
		}

		protected override void FixedUpdate ()
		{
				base.FixedUpdate ();

				if (curve.Off) {
						ToggleScalers (true);
				}
		}

		void ToggleScalers (bool value)
		{
				for (int i = 0; i < targetScalers.Length; i++) {
						targetScalers [i].enabled = value;
				}
		}
}
