/*
 * Holds the case, source and term parameters of a calculation in static fields set through the
 * setter methods, then runs a data-entry step with them. executeProcess passes case id, source
 * type and source id to EnterDataToDBComponent.EnterDataToDB, and executeProcessSum passes case
 * id, term and LT result to SumUpAllSource, so the matching setters must be called first; any
 * field left unset is 0. Both paths turn an OutOfMemoryException into one whose message asks the
 * user to reduce the calculation points.
 */
using System;
using System.Windows.Forms;

namespace DALROTRA
{
    public class DBController
    {
        #region インメモリデータメンバ
        private static Int32 intCaseId;

        private static Int32 intSourceType;

        private static Int32 intSourceId;

        private static Int32 intTerm;

        private static Int32 intLtResult;

        #endregion

        #region インメモリプロパティ
        /// フラグのコントローラ
        public static Boolean flgExecuted = false;

        #endregion

        #region プロパティにアクセスするメソッド

        public static void setCaseId(Int32 case_id)
        {
            intCaseId = case_id;
        }

        public static Int32 getCaseId()
        {
            return intCaseId;
        }

        public static void setSourceType(Int32 source_type)
        {
            intSourceType = source_type;
        }

        public static Int32 getSourceType()
        {
            return intSourceType;
        }

        public static void setSourceId(Int32 source_id)
        {
            intSourceId = source_id;
        }

        public static Int32 getSourceId()
        {
            return intSourceId;
        }

        public static void setTerm(Int32 term_f)
        {
            intTerm = term_f;
        }

        public static Int32 getTerm()
        {
            return intTerm;
        }

        public static void setLtResult(Int32 ltresult)
        {
            intLtResult = ltresult;
        }

        public static Int32 getLtResult()
        {
            return intLtResult;
        }

        #endregion

        #region public メソッド (1)
        public static void currentThread()
        {
            try
            {
                EnterDataToDBComponent.EnterDataToDB(intCaseId, intSourceType, intSourceId);
            }
            catch (OutOfMemoryException)
            {
                // The original exception is replaced rather than attached as inner exception, so
                // its stack trace is not kept; other exceptions pass through unchanged.
                throw new OutOfMemoryException("計算を実行するための十分なメモリが確保できませんでした。\r\n\r\n計算点が多い場合は減らしてください。");
            }
        }

        /// <summary>
        /// 計算メソッドを実行します。
        /// </summary>
        public static void executeProcess()
        {
            try
            {
                currentThread();
            }
            catch
            {
                // A bare throw rethrows with the original stack trace, so executeProcess behaves
                // like calling currentThread directly.
                throw;
            }
        }

        public static void currentThreadSum()
        {
            try
            {
                // Uses the term and LT result fields rather than source type or id, so setTerm and
                // setLtResult must be called before this path.
                EnterDataToDBComponent.SumUpAllSource(intCaseId, intTerm, intLtResult);
            }
            catch (OutOfMemoryException)
            {
                throw new OutOfMemoryException("計算を実行するための十分なメモリが確保できませんでした。\r\n\r\n計算点が多い場合は減らしてください。");
            }
        }

        /// <summary>
        /// 計算メソッドを実行します。
        /// </summary>
        public static void executeProcessSum()
        {
            try
            {
                currentThreadSum();
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
