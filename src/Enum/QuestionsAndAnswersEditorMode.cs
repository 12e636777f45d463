/*
 * Question editor modes: TrueOrFalse is 0, ChoiceQuestion is 1.
 */
namespace Lanravia.Enum
{
    public enum QuestionsAndAnswersEditorMode
    {
        TrueOrFalse= 0,
        ChoiceQuestion=1
    }
}
