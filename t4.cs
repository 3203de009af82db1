using System; using System.Diagnostics;
class T{ static void Main(string[] a){ var p=Process.GetProcessById(int.Parse(a[0])); Console.WriteLine("["+p.ProcessName+"]"); } }
