// Stand-in for the Windows Phone that runs TalnoRix: it starts the app on its start page, then reads the
// user's touches and keys as lines from standard input until input ends.
using System;
using System.Windows.Input;
using WindowsPhone;

Phone.Start(() => new TalnoRix.App());
Console.WriteLine(Phone.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    string rest = line.Trim().Substring(words[0].Length).Trim();
    try
    {
        switch (words[0])
        {
            case "type": Phone.Type(words[1], words.Length > 2 ? words[2] : String.Empty); break;
            case "key": Phone.Key(words[1], Enum.Parse<Key>(words[2], true)); break;
            case "tap": Phone.Tap(words[1], Int32.Parse(words[2])); break;
            case "scroll": Phone.Scroll(words[1]); break;
            case "check": Phone.Check(words[1], Boolean.Parse(words[2])); break;
            case "click":
                if (!Phone.Click(rest))
                    Console.WriteLine(rest + " is disabled");
                break;
            // On the first page the empty back stack throws InvalidOperationException, uncaught
            // below, so the host ends, as the phone closes the app there.
            case "back": Phone.Back(); break;
            case "wait": Phone.WaitIdle(); break;
            case "show": Console.WriteLine(Phone.Show()); break;
            default:
                Console.WriteLine("commands: type NAME TEXT | key NAME Enter | tap LIST N | scroll LIST | check NAME true|false | click TEXT | back | wait | show");
                break;
        }
    }
    catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine(e.Message);
    }
}
Phone.WaitIdle();
