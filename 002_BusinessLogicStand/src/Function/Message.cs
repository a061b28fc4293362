/*
 * Saves a new message record with the given subject and body, stamped with the sync identifier of
 * the first config row, and rethrows any failure wrapped with the HTS65 code.
 */
using System;
using System.Collections.Generic;

namespace BusinessLogicStand.Function
{
    public class Message
    {
        public static void writeMessage(string subject, string Message, bool TransactionRecord)
        {
            try
            {
                DataControl.Data.Messages.Data d = new DataControl.Data.Messages.Data();
                d.Subject = subject;
                d.Message = Message;
                IList<DataControl.Settings.Config.Data> settings = DataControl.Settings.Config.Manager.GetDatas();
                // Reads settings[0] without checking the count, so an empty config list fails here
                // and reaches the caller as the HTS65 exception.
                d.tblSynchronizeGUIDs = settings[0].GUIDs;
                d.Inactive = 0;
                DataControl.Data.Messages.Manager.SaveData(d);
            }
            catch (Exception ex)
            {
                throw new Exception("HTS65: Error Writing Message.", ex);
            }
        }
    }
}
