// Stand-in for the program's installer, the download that the stand-in update server offers:
// the update dialog runs the downloaded file, and this one only says that it ran.
// Built by the test project into stubs/updates/websocket_sharp_server_setup_9.9.0.exe.
class Setup
{
    static void Main()
    {
        System.Console.WriteLine("installer stand-in: version 9.9.0 would be installed now");
    }
}
