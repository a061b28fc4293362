/*
 * Keeps the local DataControl tables in step with a web service, with an hour offset applied to
 * times in both directions. SyncNow first pushes locally changed rows, then pulls server changes
 * in time windows, writes them into the local tables and saves checkpoints in the config row.
 * PushData reads each table's rows between the last push time and now, turns them into XML and
 * sends them table by table through ServiceCalls. GetUpdates asks for one window at a time,
 * shrinks the window after a failure and grows it again after successes, and hands each response
 * to ApplyUpdates. ApplyUpdates routes each child element by its name to a DataControl manager,
 * which saves or deletes that row. Three static fields carry state between these calls: a busy
 * flag, the version string and a re-push request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using DataControl;
using DataControl.Settings.Config;

namespace WebServiceLogic
{
    /// <summary>
    /// All working members are static and share the static fields below. An instance holds no state
    /// of its own, and SyncNow will not start while the busy flag is set.
    /// </summary>
    public class Synchronize
    {

        public Synchronize()
        {
        }

        /// <summary>
        /// Runs one push-pull cycle, or does nothing if a cycle is already marked as running. The
        /// steps always run in the same order: push, pull loop, optional second push, checkpoint
        /// save, report. If any step throws, the busy flag is cleared and the exception is
        /// rethrown, so the later steps are skipped. The checkpoint saved at the end is skipped
        /// too, although GetUpdates may already have saved per-window checkpoints.
        /// </summary>
        public static void SyncNow(string p_strVersion)
        {
            // An early return gives the caller no sign that nothing was done. Callers can read
            // SyncingNow first to find out.
            if (SyncingNow) return;
            // Set before any work, so a repeated call during this cycle returns at once. Both exit
            // paths below clear it again.
            g_blnSyncing = true;
            // Kept in a static field because GetUpdates sends it with its own report and has no
            // parameter for it.
            g_strVersionNumber = p_strVersion;
            try
            {

                // Local changes are sent before the pull. PushData's return value is ignored, so a
                // push that fails inside its send block does not stop the pull. LastPush then
                // stays unchanged, and the same rows are offered again in the next cycle.
                PushData();

                // Default start for a config row without a usable LastPull: the first pull then
                // asks for everything since this fixed moment, shifted below by the offset. Day
                // and month are equal in the literal, so month-first and day-first cultures both
                // read the same moment.
                string szStartDate = "1/1/2005 1:00 AM";
                string szEndDate = "";
                // The first config row is indexed without a count check, so at least one config
                // row must exist before SyncNow is called. GetUpdates, by contrast, checks Count
                // before it saves.
                IList<Data> objConfigData = Manager.GetDatas();
                // Only a LastPull later than the literal cut-off counts as a real checkpoint, and
                // DateTime's default value already fails that first test. The string test compares
                // against the default as a month-first culture formats it.
                if (objConfigData[0].LastPull > System.DateTime.Parse("1/1/2004") && objConfigData[0].LastPull.ToString() != "1/1/0001 12:00:00 AM")
                {
                    // LastPull is the end of a window, already in server time, so the shift
                    // below, meant for the default, is taken back here.
                    szStartDate = objConfigData[0].LastPull.AddHours(-objConfigData[0].TimeZoneDifference).ToString();
                }
                DateTime dtStart = DateTime.Parse(szStartDate);
                // Example: with no checkpoint and TimeZoneDifference 3, the default 1:00 AM
                // becomes 4:00 AM, then 3:58 AM after the step back below. With a checkpoint, the
                // subtraction above and this addition cancel each other.
                dtStart = dtStart.AddHours(objConfigData[0].TimeZoneDifference);
                // Example: a LastPull of 3:00 PM gives 2:58 PM whatever the TimeZoneDifference. The
                // two-minute step back fetches the tail of the previous pull again, so rows
                // stamped near its end are not missed; repeats are saved again.
                dtStart = dtStart.AddMinutes(-2);
                // From here on the start travels as text. ToString drops fractions of a second,
                // and GetUpdates parses the text again for every window, so both steps rely on the
                // current culture reading back its own format.
                szStartDate = dtStart.ToString();
                // A skipped pull ends where it starts, so LastPull below stays a date.
                szEndDate = szStartDate;
                // Cleared by GetUpdates when the server answers with an EndTime other than the
                // requested one, which ends the pull early.
                bool blnContinue = true;
                // GetUpdates returns only once its start has reached the time of its last check,
                // or once it has cleared blnContinue, and it advances szStartDate by ref. So this
                // body usually runs once. The one-minute margin means a start less than a minute
                // old skips the pull completely, leaving szEndDate equal to the start.
                while (DateTime.Parse(szStartDate) < DateTime.Now.AddMinutes(-1) && blnContinue != false)
                {
                    int intTimeSpan;
                    // The window size depends on how far behind the start is. Example: a start two
                    // days old is more than 600 minutes back, so windows of 16384 minutes, about
                    // 11.4 days, are requested and the first one already reaches past now. A start
                    // three hours old gets 512-minute windows.
                    if (DateTime.Parse(szStartDate) < DateTime.Now.AddMinutes(-600))
                    {
                        intTimeSpan = 32 * 512;
                    }
                    else
                    {
                        intTimeSpan = 512;
                    }
                    // intTimeSpan is in minutes. It is the ceiling that GetUpdates grows the
                    // window back to after a failure has shrunk it. The returned text is the end
                    // of the last window GetUpdates applied.
                    szEndDate = GetUpdates(ref szStartDate, intTimeSpan, ref blnContinue);
                }

                // Set by ApplyUpdates when it saved an inventory row flagged NotProcessedByHH. It
                // is cleared before the extra push, so a throw from PushData still leaves it
                // false. If the pull throws after ApplyUpdates set it, the flag stays set and the
                // next cycle makes the extra push.
                if (g_blnRePush)
                {
                    g_blnRePush = false;
                    PushData();
                }
            
                // Stores the end of the last window as the pull checkpoint, as GetUpdates already
                // did after each window; a skipped pull stores its start.
                objConfigData[0].LastPull = DateTime.Parse(szEndDate);
                // This saves the row object read at the start of SyncNow. GetUpdates and PushData
                // each get the config row through their own GetDatas call before their saves.
                Manager.SaveData(objConfigData[0]);

                // GetUpdates leaves the start equal to the end it returns, and a skipped pull set
                // both to the same text. So the two dates sent here always carry the same value.
                // The report is sent only after the checkpoint has been saved.
                ServiceCalls.PostLastSendTime(szStartDate, szEndDate, p_strVersion);

                // Cleared only after the report. If PostLastSendTime throws, the catch below
                // clears the flag instead.
                g_blnSyncing = false;
            }
            catch (Exception ex)
            {
                // Cleared before rethrowing, so that a failed cycle does not turn every later
                // SyncNow call into a no-op.
                g_blnSyncing = false;
                throw ex;
            }

        }

        /// <summary>
        /// True from the start of a SyncNow cycle until that cycle returns or throws. Polling it
        /// lets a caller avoid a call that would do nothing.
        /// </summary>
        public static bool SyncingNow { get { return g_blnSyncing; } }

        public static bool SendEOD()
        {
            // Returns ServiceCalls.sendEOD's result directly. It does not look at SyncingNow, so
            // it can run while a cycle is in progress.
            return ServiceCalls.sendEOD();
        }
 
        /// <summary>
        /// Set by SyncNow at the start of each cycle and read by GetUpdates when it reports the
        /// pull. Between cycles it keeps the last cycle's version.
        /// </summary>
        static string g_strVersionNumber = "";
        /// <summary>
        /// Set only by ApplyUpdates and cleared only by SyncNow, right before the extra push.
        /// </summary>
        static bool g_blnRePush = false;
        /// <summary>
        /// Backing field of SyncingNow. It is set and cleared only inside SyncNow.
        /// </summary>
        static bool g_blnSyncing = false;

        /// <summary>
        /// Pulls server changes from strStartDate up to the current time in consecutive windows and
        /// applies each one. It returns the end of the last applied window and leaves strStartDate
        /// equal to that end. A failed window is fetched again from the same start with a smaller
        /// size. The size first drops to one minute; if a one-minute window fails, it drops to one
        /// second, and a failed one-second window throws HDC5. After each success the size doubles
        /// until it reaches the ceiling. A checkpoint is saved after every applied window, so a
        /// later throw still leaves earlier progress stored.
        /// </summary>
        private static string GetUpdates(ref string strStartDate, int intStartingIncrement, ref bool blnContinue)
        {
            // SyncNow calls this only while the start is more than a minute in the past, so the
            // loop runs at least once and replaces this value.
            string strEndDate = "";
            // Unit of the window. It starts in minutes, switches to seconds once a one-minute
            // window fails, and never switches back during this call.
            bool blnByMinutes = true;
            // Set when a failure drops the window to one unit, so that the next success keeps that
            // size once instead of doubling straight away.
            bool blnSetLowerTo1 = false;

            // Counts activation messages over all windows of this call; the count is never reset
            // between windows.
            int intConfigStartDateTime = 0;
            try
            {
                #region //Master Calculation
                // Current window size in the current unit. intStartingIncrement is the ceiling it
                // grows back to; that ceiling is converted to seconds along with the unit.
                int intCurrentStartingIncrement = intStartingIncrement;

                bool blnSynced = false;
                bool blnContinue1 = true;
                // Runs until a window's new start is at or after the time of this check, or until
                // a differing server EndTime stops it. A failed window does not move strStartDate,
                // so the next pass repeats the same start with a smaller size.
                while (DateTime.Parse(strStartDate) < System.DateTime.Now && blnContinue1 == true)
                {
                    // Records whether this pass applied its window. Only an applied window moves
                    // the start and saves a checkpoint.
                    blnSynced = false;

                    if (blnByMinutes)
                    {
                        // The requested end is not clipped to now. Example: a start of 2:58 PM
                        // with 512 minutes asks for data up to 11:30 PM, even when the request is
                        // made at 3:10 PM. A differing EndTime from the server replaces this end
                        // further down.
                        strEndDate = System.DateTime.Parse(strStartDate).AddMinutes(intCurrentStartingIncrement).ToString();
                    }
                    else
                    {
                        // Example: after the switch with a 512-minute ceiling, the ceiling is
                        // 30720 and the first retry window is one second long.
                        strEndDate = System.DateTime.Parse(strStartDate).AddSeconds(intCurrentStartingIncrement).ToString();
                    }
                    // Defaults to the requested end, so a response without an EndTime element
                    // counts as covering the whole window.
                    string strServerEndDate = strEndDate;
                    try
                    {
                        XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // Start and end go to the server as the same culture-formatted text that
                        // is used locally.
                        string szData = ServiceCalls.getSyncData(strStartDate, strEndDate, "2");
                        if (szData.ToUpper().IndexOf("THIS TRAKKER MUST BE ACTIVATED") > -1)
                        {
                            // The activation message is tolerated twice per GetUpdates call,
                            // because the counter is not reset between windows. Until then the
                            // response still goes through the checks and parsing below. The third
                            // occurrence throws a message containing "PRINELIA.Handheld", which the
                            // catch rethrows instead of shrinking the window.
                            if (intConfigStartDateTime >= 2)
                            {
                                throw new Exception("PRINELIA.Handheld Error: Trakker not Activated");
                            }
                            else
                            {
                                intConfigStartDateTime++;
                            }
                        }
                        // A response containing an <ERROR marker is rejected before parsing. The
                        // exception carries the whole response, and like other failures it shrinks
                        // the window rather than ending the pull.
                        if (szData.ToUpper().IndexOf("<ERROR") > -1)
                        {
                            throw new Exception("HDC56: Error in data retreived from Server: " + szData);
                        }
                        // LoadXml throws on text that is not well-formed XML. That counts as a
                        // failed window and leads to a smaller retry.
                        xmlDoc.LoadXml(szData);
                        // Drops the raw response and forces a collection before ApplyUpdates. From
                        // here on only the parsed document is kept alive while rows are written.
                        szData = null;
                        System.GC.Collect();
                        // InnerText joins all text in the document, so the words System.Exception
                        // anywhere, even inside a data value, reject the whole window.
                        if (xmlDoc.InnerText.IndexOf("System.Exception") > -1)
                        {
                            throw new Exception("HDC1: Error in data retreived from Server: " + xmlDoc.InnerText);
                        }

                        try
                        {
                            // EndTime is searched for anywhere in the document. If it is missing,
                            // the indexer gives a null node, and the resulting exception is
                            // swallowed, so the requested end stays.
                            strServerEndDate = xmlDoc.GetElementsByTagName("EndTime")[0].InnerText;
                        }
                        catch
                        { }

                        // Rows are saved one by one as they are read. If ApplyUpdates throws
                        // partway, the rows before the failure stay saved and are written again
                        // when the window is retried.
                        ApplyUpdates(ref xmlDoc);
                        blnSynced = true;
                    }
                    catch (Exception ex)
                    {
                        // Only messages containing "PRINELIA.Handheld" escape unchanged. Every
                        // other failure goes to the window shrinking below, and the same start
                        // time is fetched again, including HDC1, HDC56, XML parse errors and HDC11
                        // from ApplyUpdates.
                        if (ex.Message.IndexOf("PRINELIA.Handheld") > -1)
                        {
                            throw new Exception(ex.Message);
                        }
                        //a try at reducing memory usage
                        if (intCurrentStartingIncrement > 1)
                        {
                            System.GC.Collect();
                            blnSetLowerTo1 = true;
                            // Example: a failed 512-minute window is retried as a one-minute
                            // window from the same start. Because the flag is set, the first
                            // success keeps the size at 1. After that it doubles: 2, 4 and so on,
                            // reaching 512 after nine more successes.
                            intCurrentStartingIncrement = 1;
                        }
                        else
                        {
                            if (blnByMinutes)
                            {
                                blnByMinutes = false;
                                // Only a failed one-minute window reaches here. Multiplying by 60
                                // keeps the ceiling the same length of time, so 512 minutes
                                // becomes 30720 seconds. blnSetLowerTo1 is left as it is: if the
                                // drop to one minute has not yet had a success, the flag is still
                                // set, and the first one-second success keeps the size at 1.
                                intStartingIncrement *= 60;
                                intCurrentStartingIncrement = 1;
                            }
                            else
                            {
                                // One second is the smallest window. A failure there ends the pull
                                // with HDC5, which carries the full text of the last failure,
                                // while checkpoints from earlier windows stay saved.
                                throw new Exception("HDC5: Synchronize.getxml. Pull TimeIncrement too small. " + ex.ToString());
                            }
                        }
                    }
                    if (blnSynced == true)
                    {
                        // Compared as parsed times, so a difference only in formatting does not
                        // count. An EndTime that cannot be parsed throws here, outside the retry
                        // handling, and ends the whole sync. Example: a requested end of 11:30 PM
                        // and a server EndTime of 6:00 PM stop the pull at 6:00 PM. This call then
                        // returns 6:00 PM, and SyncNow's loop ends because blnContinue is now
                        // false.
                        if (DateTime.Parse(strServerEndDate) != DateTime.Parse(strEndDate))
                        {
                            strEndDate = strServerEndDate;
                            blnContinue1 = false;
                            blnContinue = false;
                        }
                        // A fresh config row is read for every applied window. With no config row,
                        // the checkpoint is simply not saved and the pull goes on.
                        IList<DataControl.Settings.Config.Data> objConfigData = DataControl.Settings.Config.Manager.GetDatas();
                        if (objConfigData.Count > 0)
                        {
                            // Saved after each applied window, so an exception in a later window
                            // keeps this progress for the next SyncNow.
                            objConfigData[0].LastPull = DateTime.Parse(strEndDate);
                            DataControl.Settings.Config.Manager.SaveData(objConfigData[0]);
                        }
                        if (intCurrentStartingIncrement < intStartingIncrement)
                        {
                            #region //Adjust the sync speed up if the intCurrentStartingIncrement is less then the intStartingIncrement
                            if (blnSetLowerTo1 == true)
                            {
                                blnSetLowerTo1 = false;
                            }
                            else
                            {
                                // In minutes, the ceilings 512 and 16384 are powers of two, so
                                // doubling from 1 lands exactly on them.
                                intCurrentStartingIncrement *= 2;
                            }
                            #endregion
                        }
                        else
                        {
                            // Caps the size at the ceiling after an overshoot and holds it there
                            // while windows keep succeeding. Example in seconds with a ceiling of
                            // 30720: 16384 doubles to 32768, which is used for one window. The
                            // next success finds it not below the ceiling and sets it to 30720.
                            intCurrentStartingIncrement = intStartingIncrement;
                        }
                        // The next window starts exactly where this one ended. After a differing
                        // server EndTime this still becomes the start, but the loop ends anyway
                        // because blnContinue1 is false.
                        strStartDate = strEndDate;
                    }
                }
                #endregion
                // Reached only when the loop ended normally, so start and end hold the same text
                // here. The version sent is the one SyncNow stored for this cycle.
                ServiceCalls.PostLastGetTime(strStartDate, strEndDate, g_strVersionNumber);
            }
            catch (Exception ex3)
            {
                // Rethrows the same exception object. Messages raised inside the retry handling,
                // such as HDC5 or the activation error, reach SyncNow with their text unchanged.
                throw ex3;
            }
            return strEndDate;
        }

  

        /// <summary>
        /// Writes one parsed response into the local tables. The document's first node must be the
        /// container element. Each of its child elements is one row: the element's name picks the
        /// DataControl manager, and its own child elements carry the column values. Rows are
        /// handled in document order and each is saved or deleted as it is reached. The first
        /// exception ends the loop and is rethrown as HDC11. Element names that match no case are
        /// skipped without error.
        /// </summary>
        private static void ApplyUpdates(ref XmlDocument xmlDoc)
        {
            // If the document starts with an XML declaration or a comment, FirstChild is that
            // node. It has no children, so the method returns without applying anything.
            XmlNode BASE = xmlDoc.FirstChild;
            try
            {
                // Read once. The loop changes only text inside rows and never adds or removes
                // children, so indexing by this count stays valid.
                int intCount = BASE.ChildNodes.Count;
                if (intCount < 1)
                {
                    return;
                }
                // Assigned again for every row below, so a row never inherits the previous row's
                // value.
                string strInactive = "0";
                for (int count = 0; count < intCount; count++)
                {
                    #region //Construct Updates
                    // Compared below after ToUpper, so matching ignores case.
                    string szGroup = BASE.ChildNodes[count].Name;
                    // Shifts the row's CreateDateTime back by GlobalFunctions.TimeZoneDifference
                    // hours, in the node itself, before any manager reads the node. SyncNow uses
                    // the config row's offset instead. Example: 5:00:00 PM with a difference of 3
                    // becomes 2:00:00 PM. A missing element or unparseable text leaves the node as
                    // it was sent.
                    try
                    {
                        XmlNode BASEElement = BASE.ChildNodes[count]["CreateDateTime"];
                        DateTime dt = DateTime.Parse(BASE.ChildNodes[count]["CreateDateTime"].InnerText);
                        BASEElement.InnerText = dt.AddHours(-GlobalFunctions.TimeZoneDifference).ToString();
                    }
                    catch { }
                    // ChangeDateTime gets the same shift. The three blocks are independent, so one
                    // bad field does not stop the others from being shifted.
                    try
                    {
                        XmlNode BASEElement = BASE.ChildNodes[count]["ChangeDateTime"];
                        DateTime dt = DateTime.Parse(BASE.ChildNodes[count]["ChangeDateTime"].InnerText).AddHours(-GlobalFunctions.TimeZoneDifference);
                        BASEElement.InnerText = dt.ToString();
                    }
                    catch { }
                    // LastSyncDateTime as well. These shifts run for every child, including
                    // EndTime and ServerTime elements, before the skip below.
                    try
                    {
                        XmlNode BASEElement = BASE.ChildNodes[count]["LastSyncDateTime"];
                        DateTime dt = DateTime.Parse(BASE.ChildNodes[count]["LastSyncDateTime"].InnerText);
                        dt = dt.AddHours(-GlobalFunctions.TimeZoneDifference);
                        BASEElement.InnerText = dt.ToString();
                    }
                    catch { }

                    // These two elements sit beside the rows but are not saved. GetUpdates has
                    // already read EndTime before calling this method.
                    if (szGroup.ToUpper() == "ENDTIME" || szGroup.ToUpper() == "SERVERTIME")
                    {
                        continue;
                    }

                    // A missing Inactive element means the row is saved. Only the exact text 1
                    // leads to a delete.
                    try
                    {
                        strInactive = BASE.ChildNodes[count]["Inactive"].InnerText;
                    }
                    catch
                    {
                        strInactive = "0";
                    }
                    // Every case follows one pattern. For an inactive row, it looks up local rows
                    // whose GUIDs equals the row's GUIDs and deletes only when exactly one is
                    // found with a positive id; otherwise it does nothing. Any other row is passed
                    // to the manager's save as an XmlNode. An inactive row without a GUIDs element
                    // throws, which turns the whole window into HDC11 and a retry.
                    switch (szGroup.ToUpper())
                    {
                        // The DataControl.Data managers here all take true as the second argument
                        // of save. The DataControl.Settings managers near the end take only the
                        // node.
                        case "SYNCTBLCARDTYPE":
                            {
                                if (strInactive == "1")
                                {
                                    // The lookup passes GUIDs as the field name and an empty third
                                    // argument. Zero matches leaves nothing to delete, and more
                                    // than one match is left untouched.
                                    IList<DataControl.Data.CardType.Data> objData = DataControl.Data.CardType.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        // A match whose id is 0 or less is not deleted.
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CardType.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    // The manager receives the whole node, with the time fields
                                    // already shifted above.
                                    DataControl.Data.CardType.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Rows are applied in the server's order, so related rows in the same
                        // response, such as contacts or bill-tos, are saved wherever they appear
                        // relative to their customer.
                        case "SYNCTBLCUSTOMERS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Customer.Data> objData = DataControl.Data.Customer.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Customer.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Customer.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Customer contacts are also one of the tables PushData sends back.
                        case "SYNCTBLCUSTOMERCONTACTS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerContacts.Data> objData = DataControl.Data.CustomerContacts.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerContacts.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerContacts.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Bill-to rows are also pushed back by PushData.
                        case "SYNCTBLCUSTOMERBILLTOS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerBillTo.Data> objData = DataControl.Data.CustomerBillTo.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerBillTo.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerBillTo.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Pulled only: PushData has no block for CustomerProductsDoNotSell.
                        case "SYNCTBLCUSTOMERPRODUCTSDONOTSELL":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerProductsDoNotSell.Data> objData = DataControl.Data.CustomerProductsDoNotSell.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerProductsDoNotSell.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerProductsDoNotSell.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // CustomerProductsSellOnly is likewise pulled but never pushed.
                        case "SYNCTBLCUSTOMERPRODUCTSSELLONLY":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerProductsSellOnly.Data> objData = DataControl.Data.CustomerProductsSellOnly.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerProductsSellOnly.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerProductsSellOnly.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Ship-to rows are also pushed, under the element name
                        // SyncGetUpdatestblCustomerShipTo.
                        case "SYNCTBLCUSTOMERSHIPTOS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerShipTo.Data> objData = DataControl.Data.CustomerShipTo.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerShipTo.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerShipTo.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // This element name differs from the one PushData gives the same table's
                        // rows, so names are not shared between the two directions.
                        case "SYNCTBLCUSTOMERSHIPTOCABINETS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerShipToCabinet.Data> objData = DataControl.Data.CustomerShipToCabinet.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerShipToCabinet.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerShipToCabinet.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // CustomerStatus rows are pulled only.
                        case "SYNCTBLCUSTOMERSTATUS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.CustomerStatus.Data> objData = DataControl.Data.CustomerStatus.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.CustomerStatus.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.CustomerStatus.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // HandheldRouting rows are also pushed, where PushData sends them without
                        // the row-count check it uses for most tables.
                        case "SYNCTBLHANDHELDROUTINGS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.HandheldRouting.Data> objData = DataControl.Data.HandheldRouting.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.HandheldRouting.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.HandheldRouting.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // In SyncNow the push runs before this pull, so local invoice changes made
                        // before that push have been sent by the time a server delete is applied
                        // here.
                        case "SYNCTBLINVOICES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Invoice.Data> objData = DataControl.Data.Invoice.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Invoice.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Invoice.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // InvoiceCabinet rows are pushed as well, as
                        // SyncGetUpdatestblInvoiceCabinets.
                        case "SYNCTBLINVOICESCABINETS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.InvoiceCabinet.Data> objData = DataControl.Data.InvoiceCabinet.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.InvoiceCabinet.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.InvoiceCabinet.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // InvoiceCabinetProduct rows also travel both ways.
                        case "SYNCTBLINVOICESCABINETPRODUCTS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.InvoiceCabinetProduct.Data> objData = DataControl.Data.InvoiceCabinetProduct.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.InvoiceCabinetProduct.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.InvoiceCabinetProduct.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // LaborWizardRules rows are pulled only.
                        case "SYNCTBLLABORWIZARDRULES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.LaborWizardRules.Data> objData = DataControl.Data.LaborWizardRules.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.LaborWizardRules.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.LaborWizardRules.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Packaging rows are pulled only.
                        case "SYNCTBLPACKAGING":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Packaging.Data> objData = DataControl.Data.Packaging.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Packaging.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Packaging.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // The element name reads PRESETMESSAGES while the manager is
                        // MessagesPreSet. This literal is the only link between the two.
                        case "SYNCTBLPRESETMESSAGES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.MessagesPreSet.Data> objData = DataControl.Data.MessagesPreSet.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.MessagesPreSet.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.MessagesPreSet.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // MessageReason rows are pulled only.
                        case "SYNCTBLMESSAGEREASONS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.MessageReason.Data> objData = DataControl.Data.MessageReason.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.MessageReason.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.MessageReason.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Messages also travel both ways; PushData sends them as
                        // SyncGetUpdatestblMessages.
                        case "SYNCTBLMESSAGES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Messages.Data> objData = DataControl.Data.Messages.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Messages.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Messages.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Product rows are pulled only.
                        case "SYNCTBLPRODUCTS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Product.Data> objData = DataControl.Data.Product.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Product.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Product.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // ProductByCustomer rows are pulled only.
                        case "SYNCTBLPRODUCTSBYCUSTOMER":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductByCustomer.Data> objData = DataControl.Data.ProductByCustomer.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductByCustomer.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductByCustomer.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        case "SYNCTBLPRODUCTSBYCUSTOMERPRICE":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductByCustomerPrice.Data> objData = DataControl.Data.ProductByCustomerPrice.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductByCustomerPrice.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductByCustomerPrice.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Uses the same ProductByCustomerPrice manager as the case above, so both
                        // element names are stored and deleted through one manager.
                        case "SYNCTBLPRODUCTSBYCUSTOMERPRICEDEFAULT":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductByCustomerPrice.Data> objData = DataControl.Data.ProductByCustomerPrice.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductByCustomerPrice.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductByCustomerPrice.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // ProductGroup rows are pulled only.
                        case "SYNCTBLPRODUCTGROUPS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductGroup.Data> objData = DataControl.Data.ProductGroup.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductGroup.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductGroup.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Inventory rows differ from every other case. An inactive row is deleted
                        // as usual, but any other row is saved only when its NotProcessedByHH text
                        // is exactly 1; a row with any other value is not saved at all. Any
                        // exception in this branch is swallowed, including one from a missing
                        // NotProcessedByHH or tblProductLocationGUIDs element. So it never fails
                        // the window, and whatever was saved before it stays saved.
                        case "SYNCTBLPRODUCTINVENTORYS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductInventory.Data> objData = DataControl.Data.ProductInventory.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductInventory.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                    if (BASE.ChildNodes[count]["NotProcessedByHH"].InnerText == "1")
                                    {
                                        // A null result from save skips both the location update
                                        // and the re-push request.
                                        DataControl.Data.ProductInventory.Data objData = DataControl.Data.ProductInventory.Manager.save(BASE.ChildNodes[count], true);
                                        if (objData != null)
                                        {
                                            g_blnRePush = true; //Will call PushData one more time at the end.
                                            //Need to se the productlocation majorqty to = qty on truck;
                                            IList<DataControl.Data.ProductLocation.Data> objProLocData = DataControl.Data.ProductLocation.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["tblProductLocationGUIDs"].InnerText, "");
                                            // The location is looked up through the inventory
                                            // row's tblProductLocationGUIDs. When nothing matches,
                                            // a new location object is filled in with only the
                                            // fields set below and then saved.
                                            DataControl.Data.ProductLocation.Data objProLoc;
                                            if (objProLocData.Count < 1)
                                            {
                                                objProLoc = new DataControl.Data.ProductLocation.Data();
                                            }
                                            else
                                            {
                                                // With several matches, only the first one is
                                                // updated.
                                                objProLoc = objProLocData[0];
                                            }
                                            decimal decQuantity = 0;
                                            decimal decCurrentQty = 0;
                                            try
                                            {
                                                // Quantity is added to the truck quantity rather
                                                // than replacing it. Missing or unparseable text
                                                // adds 0.
                                                decQuantity = decimal.Parse(BASE.ChildNodes[count]["Quantity"].InnerText);
                                            }
                                            catch { decQuantity = 0; }

                                            try
                                            {
                                                decCurrentQty = objProLoc.QtyInTruck;
                                            }
                                            catch {decCurrentQty = 0;}

                                            // Example: QtyInTruck 10 and Quantity 5 give 15. A
                                            // Quantity of -3 gives 7, since decimal.Parse accepts
                                            // a leading sign.
                                            decCurrentQty = decCurrentQty + decQuantity;

                                            objProLoc.QtyInTruck = decCurrentQty;
                                            
                                            decimal MinQty = 0;
                                            decimal CurrMinQty = 0;
                                            try
                                            {
                                                // ChangeMin is added to MininumQty in the same way.
                                                // Example: a current 4 and a ChangeMin of 2 give 6.
                                                MinQty = decimal.Parse(BASE.ChildNodes[count]["ChangeMin"].InnerText);
                                            }
                                            catch { MinQty = 0; }

                                            try
                                            {
                                                CurrMinQty = objProLoc.MininumQty;
                                            }
                                            catch { CurrMinQty = 0; }

                                            CurrMinQty += MinQty;
                                            try
                                            {
                                                objProLoc.MininumQty = CurrMinQty;
                                            }
                                            catch { }

                                            #region TaxType
                                            // -500 marks "no value" for both the row's TaxType and
                                            // the location's.
                                            int intCurrTaxType = -500;
                                            int intTaxType = -500;
                                            try
                                            {
                                                intTaxType = int.Parse(BASE.ChildNodes[count]["TaxType"].InnerText);
                                            }
                                            catch
                                            {
                                                intTaxType = -500;
                                            }
                                            try
                                            {
                                                intCurrTaxType = objProLoc.TaxType;
                                            }
                                            catch
                                            {
                                                intCurrTaxType = -500;
                                            }
                                            try
                                            {
                                                // There are three outcomes. A parsed TaxType above
                                                // -500 replaces the location's. Otherwise, a
                                                // location whose TaxType reads as -500, or whose
                                                // read throws, gets 1. Otherwise the location keeps
                                                // its value. Example: a missing row TaxType with a
                                                // location TaxType of 2 keeps 2, and a parsed -600
                                                // counts as missing.
                                                if (intTaxType > -500)
                                                {
                                                    objProLoc.TaxType = intTaxType;
                                                }
                                                else if (intCurrTaxType == -500)
                                                {
                                                    objProLoc.TaxType = 1;
                                                }
                                            }
                                            catch { }
                                            #endregion

                                            // The location is saved before the inventory flag is
                                            // reset. If the later save throws, the catch swallows
                                            // it and the location keeps the added quantities.
                                            DataControl.Data.ProductLocation.Manager.SaveData(objProLoc);
                                            //Reset Not Processed Back to 0
                                            objData.NotProcessedByHH = 0;
                                            // Saves the object returned by save with
                                            // NotProcessedByHH set to 0. g_blnRePush then makes
                                            // SyncNow run PushData again after the pull.
                                            DataControl.Data.ProductInventory.Manager.SaveData(objData);
                                        }
                                    }

                                    // Leaves the switch from inside the try. The break after the
                                    // catch is reached only on the inactive path or after a
                                    // swallowed exception.
                                    break;
                                    }
                                    catch (Exception) { }

                                }
                                break;
                            }

                        // Location rows from the server are saved whole through save, unlike the
                        // additive update that inventory rows make above.
                        case "SYNCTBLPRODUCTLOCATIONS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductLocation.Data> objData = DataControl.Data.ProductLocation.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductLocation.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductLocation.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // This element name starts with SYNCCUST_ rather than SYNCTBL; matching is
                        // on this exact upper-cased text.
                        case "SYNCCUST_TBLPRODUCTPRICING":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductPricing.Data> objData = DataControl.Data.ProductPricing.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductPricing.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductPricing.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // ProductXReference rows are pulled only.
                        case "SYNCTBLPRODUCTXREFERENCES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.ProductXReference.Data> objData = DataControl.Data.ProductXReference.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.ProductXReference.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.ProductXReference.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // SalesRep rows are pulled only.
                        case "SYNCTBLSALESREPS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.SalesRep.Data> objData = DataControl.Data.SalesRep.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.SalesRep.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.SalesRep.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // SalesRepAddress rows are pulled only.
                        case "SYNCTBLSALESREPADDRESSES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.SalesRepAddress.Data> objData = DataControl.Data.SalesRepAddress.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.SalesRepAddress.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.SalesRepAddress.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Service rows are pulled only.
                        case "SYNCTBLSERVICE":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Service.Data> objData = DataControl.Data.Service.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Service.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Service.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // TaxCode rows are pulled only.
                        case "SYNCTBLTAXCODES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.TaxCode.Data> objData = DataControl.Data.TaxCode.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.TaxCode.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.TaxCode.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // Template rows are pulled only.
                        case "SYNCTBLTEMPLATES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.Template.Data> objData = DataControl.Data.Template.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.Template.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.Template.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // TemplateProduct rows are pulled only.
                        case "SYNCTBLTEMPLATEPRODUCTS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.TemplateProduct.Data> objData = DataControl.Data.TemplateProduct.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.TemplateProduct.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.TemplateProduct.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // TimeMeasurement rows are pulled only.
                        case "SYNCTBLTIMEMEASUREMENT":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.TimeMeasurement.Data> objData = DataControl.Data.TimeMeasurement.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.TimeMeasurement.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.TimeMeasurement.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // TypeCode rows are pulled only.
                        case "SYNCTBLTYPECODES":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.TypeCode.Data> objData = DataControl.Data.TypeCode.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.TypeCode.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.TypeCode.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // TimeClock rows are pulled here and also pushed by PushData, under an
                        // element name with a different pattern.
                        case "SYNCTBLTIMECLOCKS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Data.TimeClock.Data> objData = DataControl.Data.TimeClock.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Data.TimeClock.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Data.TimeClock.Manager.save(BASE.ChildNodes[count], true);
                                }
                                break;
                            }

                        // From here on the managers live in DataControl.Settings, and their save
                        // takes only the node.
                        case "SYNCTBLFORM":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Settings.Form.Data> objData = DataControl.Settings.Form.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Settings.Form.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Settings.Form.Manager.save(BASE.ChildNodes[count]);
                                }
                                break;
                            }

                        // Another SYNCCUST_ name, this time for the cust_Synchronize settings
                        // rows.
                        case "SYNCCUST_SYNCHRONIZE":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Settings.cust_Synchronize.Data> objData = DataControl.Settings.cust_Synchronize.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Settings.cust_Synchronize.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Settings.cust_Synchronize.Manager.save(BASE.ChildNodes[count]);
                                }
                                break;
                            }

                        // FormGrid rows follow the same delete-or-save pattern as the other
                        // settings tables.
                        case "SYNCTBLFORMGRID":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Settings.FormGrid.Data> objData = DataControl.Settings.FormGrid.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Settings.FormGrid.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Settings.FormGrid.Manager.save(BASE.ChildNodes[count]);
                                }
                                break;
                            }

                        // FormGridSettings rows are selected by the element name
                        // SYNCTBLGRIDSETTINGS.
                        case "SYNCTBLGRIDSETTINGS":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Settings.FormGridSettings.Data> objData = DataControl.Settings.FormGridSettings.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Settings.FormGridSettings.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Settings.FormGridSettings.Manager.save(BASE.ChildNodes[count]);
                                }
                                break;
                            }

                        // Licensing rows are saved like the other settings rows. A delete still
                        // needs exactly one GUIDs match with a positive id.
                        case "SYNCTBLLICENSING":
                            {
                                if (strInactive == "1")
                                {
                                    IList<DataControl.Settings.Licensing.Data> objData = DataControl.Settings.Licensing.Manager.GetDatas("GUIDs", BASE.ChildNodes[count]["GUIDs"].InnerText, "");
                                    if (objData.Count == 1)
                                    {
                                        if (objData[0].id > 0)
                                        {
                                            DataControl.Settings.Licensing.Manager.DeleteData(objData[0]);
                                        }
                                    }
                                }
                                else
                                {
                                    DataControl.Settings.Licensing.Manager.save(BASE.ChildNodes[count]);
                                }
                                break;
                            }
                    }
                }
# endregion
            }
            catch (Exception ex)
            {
                // Only the inner message is kept. GetUpdates treats HDC11 like any other failed
                // window, unless the inner message contains "PRINELIA.Handheld".
                throw new Exception("HDC11: Synchronize.ApplyUpdates. Error Apply update. " + ex.Message);
            }
        }

        /// <summary>
        /// Sends local rows changed within a time window to the server, table by table, and records
        /// the push time once every send has succeeded. The window runs from two minutes before
        /// LastPush, or from two days ago when there is none, up to now, with both ends shifted
        /// back by the hour offset. Each table's manager returns its rows between those times as a
        /// DataSet. Any exception in the sends returns false and leaves LastPush unchanged. The
        /// next call then covers the same window again and resends the tables that were sent before
        /// the failure.
        /// </summary>
        private static bool PushData()
        {
            // Read outside the try, so a missing config row throws up to SyncNow instead of
            // producing false.
            IList<DataControl.Settings.Config.Data> objConfigData = DataControl.Settings.Config.Manager.GetDatas();

            // Fallback when there is no usable LastPush: only changes from the last two days are
            // pushed.
            DateTime PushStartDate = System.DateTime.Now.AddDays(-2);
            // Captured before any table is read and saved as LastPush at the end, without the
            // shift. Rows changed after this moment but before their table is read may be sent in
            // this push and again in the next.
            DateTime PushEndDate = System.DateTime.Now;

            // Same validity test as for LastPull in SyncNow. The two minutes of overlap resend
            // rows near the end of the previous push.
            if (objConfigData[0].LastPush > System.DateTime.Parse("1/1/2004") && objConfigData[0].LastPush.ToString() != "1/1/0001 12:00:00 AM")
            {
                PushStartDate = objConfigData[0].LastPush.AddMinutes(-2);
            }
            // LastPush is kept in device time; the start takes the shift of the end below and of
            // the stamps that DataControl sets on local changes.
            PushStartDate = PushStartDate.AddHours(-objConfigData[0].TimeZoneDifference);
            bool blnSuccessful;

            try
            {
                // The start uses the config row's offset, while every end uses
                // GlobalFunctions.TimeZoneDifference. Example: LastPush 3:00 PM with an offset of
                // 2 gives a start of 12:58 PM and an end two hours before now. The end is
                // recomputed for each table, so later tables see a slightly later end.
                DataSet ds = DataControl.Data.Customer.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                // One document is reused, and each LoadXml replaces its whole content.
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // A table with no rows in the window is skipped without a call.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // DataSet.GetXml names each row element after its table, here Table1.
                    // Replacing that text over the whole XML gives the rows the element name that
                    // is sent. sendSyncData receives only the rows, without the DataSet root.
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblCustomer"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        // One call per table carries all of that table's rows in the window.
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                // Each table is sent as its own call, in this fixed order.
                ds = DataControl.Data.CustomerContacts.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblCustomerContact"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.CustomerBillTo.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblCustomerBillTo"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.CustomerShipTo.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblCustomerShipTo"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.CustomerShipToCabinet.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblCustomerShipToCabinet"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                // GeoTracking rows are pushed but never pulled: ApplyUpdates has no case for them.
                ds = DataControl.Data.GeoTracking.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblGeoTracking"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.Invoice.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblInvoices"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.InvoiceCabinet.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblInvoiceCabinets"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.InvoiceCabinetProduct.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblInvoiceCabinetProducts"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                // InvoicePayment is push-only as well; ApplyUpdates has no case for it.
                ds = DataControl.Data.InvoicePayment.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblInvoicePayments"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                ds = DataControl.Data.Messages.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblMessages"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }


                // HandheldMileage, HandheldRouting, ProductLocation and ProductInventory skip the
                // row-count check. With no rows, GetXml yields a root without child rows, so the
                // child-count check alone prevents a send. HandheldMileage is pushed but never
                // pulled.
                ds = DataControl.Data.HandheldMileage.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblHandheldMileage"));
                if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                {
                    ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                }

                ds = DataControl.Data.HandheldRouting.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblHandheldRoutings"));
                if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                {
                    ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                }

                // ProductLocation and ProductInventory rows changed by ApplyUpdates' inventory
                // handling go out in the extra push only if their stored change time falls inside
                // that push's window.
                ds = DataControl.Data.ProductLocation.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblProductLocations"));
                if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                {
                    ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                }

                ds = DataControl.Data.ProductInventory.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetUpdatestblProductInventorys"));
                if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                {
                    ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                }

                ds = DataControl.Data.TimeClock.Manager.GetDSBetween(PushStartDate, System.DateTime.Now.AddHours(-GlobalFunctions.TimeZoneDifference));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Renamed with a SyncGetSyncUpdates prefix, unlike the SyncGetUpdates prefix
                    // used for the other tables.
                    xmlDoc.LoadXml(ds.GetXml().Replace("Table1", "SyncGetSyncUpdatestblTimeClock"));
                    if (xmlDoc.FirstChild.ChildNodes.Count > 0)
                    {
                        ServiceCalls.sendSyncData(xmlDoc.FirstChild.InnerXml);
                    }
                }

                // Reached only after every table was sent. The unshifted time captured at the
                // start of this push becomes the base of the next window.
                objConfigData[0].LastPush = PushEndDate;
                DataControl.Settings.Config.Manager.SaveData(objConfigData[0]);

                blnSuccessful = true;
            }
            catch (Exception)
            {
                // Any failure inside the try, including from a manager read or LoadXml, becomes
                // false. SyncNow does not look at the result.
                blnSuccessful = false;
            }
            return blnSuccessful;
        }

    }
}
