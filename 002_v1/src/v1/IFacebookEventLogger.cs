/*
 * Has Init, plus logging of activation, purchases in US dollars, spent credits and achieved
 * levels.
 */
namespace v1
{
    public interface IFacebookEventLogger
    {
        void Init();
        void ActiveApp();
        void LogPurchase(float usdCost);
        void SpendCredit(string ContentType, string ContentId, float spentValue);
        void AchievedLevel(string levelName);
    }
}
