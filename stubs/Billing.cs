// Stand-in for the app store's billing service: every purchase is answered unpaid, unless a
// test's own call sets AnswerPaid.
public static class Billing
{
    public static bool AnswerPaid;

    /// <summary>Asks for a consumable product; true when it was paid.</summary>
    public static bool Purchase(string productId) => AnswerPaid;
}
