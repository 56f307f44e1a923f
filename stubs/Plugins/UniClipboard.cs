// Stand-in for the UniClipboard plug-in: it keeps the text it is given, as the device's clipboard
// would.
public static class UniClipboard
{
    static string text = string.Empty;

    public static void SetText(string str)
    {
        text = str;
    }

    public static string GetText()
    {
        return text;
    }
}
