/*
 * ReviewStart asks BundleInfo to post a Google Play review, passing -1.
 */
using UnityEngine;

public class ReviewTest : MonoBehaviour
{
	protected void ReviewStart()
	{
		BundleInfo.PostReviewGooglePlay( -1 );
	}
}
