/*
 * Turns procedure, trigger and function scripts from CREATE into ALTER statements, rewrites their
 * RAISERROR calls through Engine.ModifyRaiserror, and runs each one on the given connection inside
 * a single transaction. Each of the three dictionaries maps an object name to its script, and they
 * are processed in order: procedures, then triggers, then functions. Every object is reported
 * through the Change event. A successful ALTER sends the script, a type code and a 1-based
 * position. An error whose text holds one of a fixed set of phrases is logged and skipped. Any
 * other error rolls back everything run so far and ends the call, so the commit is reached only
 * when no such error occurs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using SqlConverter.Events;

namespace SqlConverter.DataController
{
    /// <summary>
    /// Callers subscribe to Change before calling ModifyError, since OnChange drops events that
    /// have no handler.
    /// </summary>
    class ChangeController
    {
        /// <summary>
        /// Raised once for each object and once more after a rollback; Success is true only for
        /// objects whose ALTER ran.
        /// </summary>
        public event ChangeEventHandler Change;
        Engine engine;
        /// <summary>
        /// Set to each object's name before its try block, so the catch handlers can put that name
        /// in their log line.
        /// </summary>
        string _exceptionName;
        public ChangeController() {
            this.engine = new Engine();
            _exceptionName = string.Empty;
        }

        /// <summary>
        /// 컨버트 메소드.
        /// </summary>
        /// <param name="conn">DB 커넥션</param>
        public void ModifyError(DBConnection.DBConnection conn, Dictionary<string, string> dicProcedure, Dictionary<string, string> dicTrigger, Dictionary<string, string> dicFunction) {
            //DB 연결
            SqlCommand cmd = conn.Connection.CreateCommand();
            //트랜잭션 명시
            SqlTransaction tx = conn.Connection.BeginTransaction();
            // SqlClient requires a command on a connection with a pending local transaction to be
            // enlisted in it; without this, ExecuteNonQuery throws.
            cmd.Transaction = tx;
            // This is the 1-based position sent in each report, and it restarts at 1 for each
            // group.
            int allCount;

            //프로시저.
            if (dicProcedure != null && dicProcedure.Count > 0) {
                allCount = 1;
                foreach (string name in dicProcedure.Keys) {
                    //현 이름 변수 대입
                    _exceptionName = name;
                    // The untouched script is kept for the success report, which shows it with
                    // only the RAISERROR rewrite applied, not the ALTER form that was executed.
                    string orgscript = dicProcedure[name];
                    string script = dicProcedure[name];
                    try {
                        // Regex.Replace changes every match in the script, not only the header,
                        // and the full keyword is tried before the short PROC spelling.
                        if (Regex.IsMatch(script, "CREATE\\s+PROCEDURE", RegexOptions.IgnoreCase)) {
                            script = Regex.Replace(script, "CREATE\\s+PROCEDURE", "ALTER PROCEDURE", RegexOptions.IgnoreCase);
                        }
                        else if (Regex.IsMatch(script, "CREATE\\s+PROC", RegexOptions.IgnoreCase)) {
                            script = Regex.Replace(script, "CREATE\\s+PROC", "ALTER PROC", RegexOptions.IgnoreCase);
                        }
                        // This exact, case-sensitive replace swaps the bracketed schema-qualified
                        // name for the bare name, so "[NEOE].[usp_A]" becomes " usp_A".
                        script = script.Replace(string.Format("[NEOE].[{0}]", name), " " + name);
                        // Each RAISERROR not already marked by a leading comment becomes
                        // RAISERROR(msg, 16, 1), followed by a comment that holds the original
                        // call.
                        script = engine.ModifyRaiserror(script);
                        cmd.CommandText = script;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        //Skip Error
                        if(e.ToString().Contains("Ambiguous")||
                            e.ToString().Contains("Invalid")||
                            e.ToString().Contains("syntax near")||
                            e.ToString().Contains("Column name or number")||
                            e.ToString().Contains("잘못되었습니다.")||
                            e.ToString().Contains("*=")||
                            e.ToString().Contains("근처의")||
                            e.ToString().Contains("일치하지")||
                            e.ToString().Contains("열 이름")||
                            e.ToString().Contains("되었습니다"))
                        {
                            // The object is skipped with a log line only; counts of zero mean
                            // listeners get no progress value from this event.
                            OnChange(new ChangeEventArgs("[자체 구문 오류]    발생 항목 : " + _exceptionName, string.Empty, string.Empty, false, 0, 0));
                            // Counting a skipped object keeps positions aligned with dictionary
                            // order: with three procedures and the second skipped, the reports
                            // read 1 of 3 and then 3 of 3.
                            allCount++;
                            continue;
                        }
                        else
                        {
                            // The full exception text, including the stack trace, goes into the
                            // log.
                            OnChange(new ChangeEventArgs("[프로그램 오류]    발생 항목 : " + _exceptionName + e.ToString() + "\n\n", string.Empty, string.Empty, false, 0, 0));
                            // The rollback undoes every ALTER already run in this call, including
                            // those from earlier groups, because all of them share tx.
                            tx.Rollback();
                            OnChange(new ChangeEventArgs("롤백완료", string.Empty, string.Empty, false, 0, 0));
                            // Returning here skips the remaining groups and the commit.
                            return;
                        }
                    }
                    // Reached only when the ALTER ran; a skipped object gets just the log line above.
                    OnChange(new ChangeEventArgs(engine.ModifyRaiserror(orgscript), name, "P", true, dicProcedure.Count, allCount));
                    allCount++;
                }
            }

            //트리거.
            if (dicTrigger != null && dicTrigger.Count > 0) {
                allCount = 1;
                foreach (string name in dicTrigger.Keys) {
                    //현 이름 변수 대입
                    _exceptionName = name;
                    string orgscript = dicTrigger[name];
                    string script = dicTrigger[name];
                    try {
                        // Triggers have no short keyword form, so a script without CREATE TRIGGER
                        // runs with only the name and RAISERROR rewrites applied.
                        if (Regex.IsMatch(script, "CREATE\\s+TRIGGER", RegexOptions.IgnoreCase)) {
                            script = Regex.Replace(script, "CREATE\\s+TRIGGER", "ALTER TRIGGER", RegexOptions.IgnoreCase);
                        }
                        script = script.Replace(string.Format("[NEOE].[{0}]", name), " " + name);
                        script = engine.ModifyRaiserror(script);
                        cmd.CommandText = script;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e) {
                        //Skip Error
                        if (e.ToString().Contains("Ambiguous") ||
                            e.ToString().Contains("Invalid") ||
                            e.ToString().Contains("syntax near") ||
                            e.ToString().Contains("Column name or number") ||
                            e.ToString().Contains("잘못되었습니다.") ||
                            e.ToString().Contains("*=") ||
                            e.ToString().Contains("근처의") ||
                            e.ToString().Contains("일치하지") ||
                            e.ToString().Contains("열 이름") ||
                            e.ToString().Contains("되었습니다")) {
                            // Unlike the procedure branch, skip lines for triggers and functions
                            // end with a newline.
                            OnChange(new ChangeEventArgs("[자체 구문 오류]    발생 항목 : " + _exceptionName + "\n", string.Empty, string.Empty, false, 0, 0));
                            allCount++;
                            continue;
                        }
                        else {
                            OnChange(new ChangeEventArgs("[프로그램 오류]    발생 항목 : " + _exceptionName + e.ToString() + "\n\n", string.Empty, string.Empty, false, 0, 0));
                            tx.Rollback();
                            OnChange(new ChangeEventArgs("롤백완료", string.Empty, string.Empty, false, 0, 0));
                            return;
                        }
                    }
                    // The script is reported with only the RAISERROR rewrite applied, like the
                    // procedure report, under type code "TR".
                    OnChange(new ChangeEventArgs(engine.ModifyRaiserror(orgscript), name, "TR", true, dicTrigger.Count, allCount));
                    allCount++;
                }
            }

            //함수.
            if (dicFunction != null && dicFunction.Count > 0) {
                allCount = 1;
                foreach (string name in dicFunction.Keys) {
                    //현 이름 변수 대입
                    _exceptionName = name;
                    string orgscript = dicFunction[name];
                    string script = dicFunction[name];
                    try {
                        if (Regex.IsMatch(script, "CREATE\\s+FUNCTION", RegexOptions.IgnoreCase)) {
                            script = Regex.Replace(script, "CREATE\\s+FUNCTION", "ALTER FUNCTION", RegexOptions.IgnoreCase);
                        }
                        else if (Regex.IsMatch(script, "CREATE\\s+FUNC", RegexOptions.IgnoreCase)) {
                            // Functions accept both FUNCTION and the shorter FUNC spelling, with
                            // FUNCTION tried first.
                            script = Regex.Replace(script, "CREATE\\s+FUNC", "ALTER FUNC", RegexOptions.IgnoreCase);
                        }
                        script = script.Replace(string.Format("[NEOE].[{0}]", name), " " + name);
                        script = engine.ModifyRaiserror(script);
                        cmd.CommandText = script;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e) {
                        //Skip Error
                        if (e.ToString().Contains("Ambiguous") ||
                            e.ToString().Contains("Invalid") ||
                            e.ToString().Contains("syntax near") ||
                            e.ToString().Contains("Column name or number") ||
                            e.ToString().Contains("잘못되었습니다.") ||
                            e.ToString().Contains("*=") ||
                            e.ToString().Contains("근처의") ||
                            e.ToString().Contains("일치하지") ||
                            e.ToString().Contains("열 이름") ||
                            e.ToString().Contains("되었습니다")) {
                            OnChange(new ChangeEventArgs("[자체 구문 오류]    발생 항목 : " + _exceptionName + "\n", string.Empty, string.Empty, false, 0, 0));
                            allCount++;
                            continue;
                        }
                        else {
                            OnChange(new ChangeEventArgs("[프로그램 오류]    발생 항목 : " + _exceptionName + e.ToString() + "\n\n", string.Empty, string.Empty, false, 0, 0));
                            tx.Rollback();
                            OnChange(new ChangeEventArgs("롤백완료", string.Empty, string.Empty, false, 0, 0));
                            return;
                        }
                    }
                    // Function reports use type code "FN"; the commit follows once this loop ends
                    // without a rollback.
                    OnChange(new ChangeEventArgs(engine.ModifyRaiserror(orgscript), name, "FN", true, dicFunction.Count, allCount));
                    allCount++;
                }
            }

            //커밋.
            tx.Commit();
        }

        /// <summary>
        /// 이벤트 발생 메소드.
        /// </summary>
        /// <param name="e"></param>
        private void OnChange(ChangeEventArgs e)
        {
            // With no subscribers, raising the event does nothing.
            if (Change != null)
                Change(this, e);
        }
    }
}
