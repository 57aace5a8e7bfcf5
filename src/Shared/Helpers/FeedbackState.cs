namespace Shared.Helpers
{
    /// <summary>
    /// Which rate prompt FeedbackHelper shows. None comes first, so a launch that reaches none of
    /// the review counts shows no prompt.
    /// </summary>
    public enum FeedbackState
    {
        None,
        FirstReview,
        SecondReview,
        ThirdReview,
        FourthReview,
        FIFTHReview
    }
}
