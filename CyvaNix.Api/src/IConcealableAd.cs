/*
 * Declares an ad that can be shown and hidden on demand.
 */
namespace CyvaNix.Api
{
    public interface IConcealableAd
    {
        void Show();
        void Hide();
    }
}
