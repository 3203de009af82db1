// Stand-in for the Goal framework: a receiver found in a receiver group.
namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public class Receiver : IReceiver
    {
        public Receiver(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; private set; }

        public string Name { get; private set; }

        public void Dispose()
        {
        }
    }
}
