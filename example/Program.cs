namespace SuchiKumi2Sin.Example
{
    // For each whole number on the command line: its binary text, that text padded to
    // 32 digits, its four big-endian bytes and the int they join back to.
    class Program
    {
        static void Main(string[] args)
        {
            DataHelper helper = new DataHelper();
            foreach (string arg in args)
            {
                string binary = helper.Convert10to2_int(arg);
                if (helper.EXC != "")
                {
                    System.Console.WriteLine(arg + ": EXC " + helper.EXC);
                    continue;
                }
                int[] bytes = helper.IntDataToByteArray(System.Convert.ToInt32(arg));
                System.Console.WriteLine(arg + ": " + binary);
                System.Console.WriteLine("  padded " + helper.Zero_PlusLeft(binary, 32));
                System.Console.WriteLine("  bytes  " + string.Join(" ", bytes));
                System.Console.WriteLine("  joined " + helper.ByteToInt(bytes));
            }
        }
    }
}
