// Stand-in for an Android phone with BookingEvent.Droid installed: starts its MainLauncher
// activity, shows the screen on standard output and takes one touch a line from standard input.
using System;
using System.Reflection;
using AndroidStandIn;

Phone phone = Phone.Start(Assembly.Load("BookingEvent.Droid"), Console.Out);
string line;
while (!phone.HasEnded && (line = Console.ReadLine()) != null)
{
    phone.Touch(line);
}
phone.End();
return phone.Crashed ? 1 : 0;
