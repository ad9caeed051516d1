// Stand-in for the outside language library behind gs(n). Its texts are not part of this
// program, so this stand-in returns the string number itself as the text (e.g. "2511").
public static class IPSLang
{
    public static string GetString(int number)
    {
        return number.ToString();
    }
}
