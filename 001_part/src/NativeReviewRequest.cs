/*
 * Requesting a review does nothing here, and review support always reports false.
 */
using UnityEngine;


public class NativeReviewRequest
{
    public NativeReviewRequest()
    {
    }

    public static void RequestReview()
    {
    }

    public static bool IsReviewSupport()
    {
        return false;
    }
}
