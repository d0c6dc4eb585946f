// Replacement for the rating prompt plug-in: the prompt is shown at once, and the host gives the
// user's answer through Answer.
using System;

public class UniRate
{
    private static UniRate instance;

    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UniRate();
            }
            return instance;
        }
    }

    public event Action OnUserAttemptToRate;
    public event Action OnUserDeclinedToRate;
    public event Action OnUserWantReminderToRate;
    public event Action OnPromptedForRating;

    public void ShouldPromptForRating()
    {
        Console.WriteLine("rating: prompt shown");
        if (OnPromptedForRating != null) { OnPromptedForRating(); }
    }

    // The user's answer to the prompt: rate, decline or remind.
    public void Answer(string answer)
    {
        Action handlers = answer == "rate" ? OnUserAttemptToRate : answer == "decline" ? OnUserDeclinedToRate : OnUserWantReminderToRate;
        if (handlers != null) { handlers(); }
    }
}
