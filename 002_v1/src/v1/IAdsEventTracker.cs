/*
 * Reports app activation, levels, purchases, spent credits, achievements, screens, content views,
 * tutorial completion and a retry count; contentId and price are optional and default to null.
 */
namespace v1
{
    public interface IAdsEventTracker
    {
        void ActivateApp();
        void AchievedLevel(string level);
        void Purchase(string transactionId, string productId, double price);
        void SpentCredits(float value, string contentType, string contentId = null);
        void UnlockAchievement(string description);
        void ViewedScreen(string screenName);
        void ViewedContent(string contentType, string contentId = null, float? price = null);
        void CompletedTutorial();
        void LastLevelRetryCount(int count);
    }
}
