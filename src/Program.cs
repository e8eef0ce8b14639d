// Start of Unpacker: C# enters at a method named Main, which class Main can't hold, so this hands on to Main.main.
internal static class Program
{
    private static int Main(string[] args)
    {
        return global::Main.main(args);
    }
}
