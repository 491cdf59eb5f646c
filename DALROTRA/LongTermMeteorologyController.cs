/*
 * Builds a station index for a folder, year and month on a worker thread while the Windows Forms
 * loop keeps running. Callers set the static inputs through the setters, then call executeProcess.
 * The worker reads those fields and leaves its result in boolOK. Clearing flgExecuted makes the
 * wait loop cancel it.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using OfficeOpenXml;
using System.Linq;
using System.Data;

namespace DALROTRA
{
    public class LongTermMeteorologyController
    {
        public static bool flgExecuted;

        private static string strFolder;
        private static System.Data.DataSet dsNewIndex;
        private static int intYear;
        private static int intMonth;
        /* for LongTermMeteorology */
        public static bool boolOK;
        public static void setFolder(String folder)
        {
            strFolder = folder;
        }
        public static String getFolder()
        {
            return strFolder;
        }
        public static void setNewIndex(DataSet nids)
        {
            dsNewIndex = nids;
        }
        public static DataSet getNewIndex()
        {
            return dsNewIndex;
        }
        public static void setYear(int year)
        {
            intYear = year;
        }
        public static int getYear()
        {
            return intYear;
        }
        public static void setMonth(int month)
        {
            intMonth = month;
        }
        public static int getMonth()
        {
            return intMonth;
        }
        public static void currentThread()
        {
            LongTermMeteorology alongmeteo = new LongTermMeteorology();
            // dsNewIndex is passed by ref, so getNewIndex may afterwards return a different
            // dataset than the one set.
            boolOK = alongmeteo.MakeStationIndexAMeDAS1999(
                strFolder, ref dsNewIndex, intYear, intMonth);
            return;
        }
        public static void executeProcess()
        {
            Thread t; // Création du thread;
            t = new Thread(currentThread);
            t.Start(); // Démarrage du thread;
            while (t.IsAlive)
            {
                // flgExecuted must be true before the call; if it is or becomes false, the worker
                // is aborted and the loop waits up to 2000 ms for it to end.
                if (flgExecuted == false)
                {
                    t.Abort();
                    t.Join(2000);
                }
                else
                {
                    Application.DoEvents(); // Pour ne pas geler l'application;
                }
            }
            return;
        }
    }
}
