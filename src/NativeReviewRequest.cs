/*
 * Stubs with no platform work: RequestReview does nothing and GetOsVersion returns 0.
 */
using UnityEngine;

public class NativeReviewRequest {

	public static void RequestReview () {

	}

	public static float GetOsVersion() {

		return 0.0f;
	}
}
