// Stand-in for the Goal framework: a receiver group. The client group finds a letter's receiver
// from its client number (metadata 020001, else 004007) and client name (020002).
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public class ReceiverGroup : IReceiverGroup
    {
        /// <summary>The group that the letter's metadata names; with Any, the client group when a client number is there.</summary>
        public ReceiverGroup(IMetaData metadata, ReceiverGroupID id)
        {
            if (id == ReceiverGroupID.Any)
            {
                if (metadata == null || ClientNumber(metadata) == null)
                    throw new GoalException("The letter names no receiver group.");
                id = ReceiverGroupID.Mandant;
            }
            ID = id;
        }

        public ReceiverGroup(string number) : this(int.Parse(number, System.Globalization.CultureInfo.InvariantCulture))
        {
        }

        public ReceiverGroup(int id)
        {
            if (id != (int)ReceiverGroupID.Mandant)
                throw new GoalException("Unknown receiver group " + id + ".");
            ID = (ReceiverGroupID)id;
        }

        public ReceiverGroupID ID { get; private set; }

        public IReceiver ProvideReceiver(IMetaData metadata)
        {
            var number = ClientNumber(metadata);
            if (number == null)
                throw new GoalException("The letter names no receiver of group " + ID + ".");
            return new Receiver(number, metadata.Check("020002"));
        }

        private static string ClientNumber(IMetaData metadata)
        {
            var number = metadata.Check("020001");
            if (string.IsNullOrEmpty(number))
                number = metadata.Check("004007");
            return string.IsNullOrEmpty(number) ? null : number;
        }

        public void Dispose()
        {
        }
    }
}
