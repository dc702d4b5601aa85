/// <summary>
/// The question cards; cartaAttuale is the card of the question being played.
/// </summary>
public class QuestionDatabase : Singleton<QuestionDatabase>
{
    public int cartaAttuale;

    /// <summary>
    /// The card after the current one, of the same question.
    /// </summary>
    public int GetNextCardOfSameQuestion()
    {
        return cartaAttuale + 1;
    }
}
