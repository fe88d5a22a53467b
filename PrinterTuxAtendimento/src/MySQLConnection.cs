/*
 * Runs queries against the PRINTERTUX MySQL database, opening a new connection for each call and
 * closing it in a finally block. Each public method binds the given parameters and returns one of
 * three results: one field from the first row, a filled DataTable, or a success flag. Errors are
 * shown in a PTMessages dialog rather than thrown, so callers get "", an empty table or false.
 * Calls share the con field, so they must not overlap on one instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using PrinterTuxAtendimento.Classes;

namespace PrinterTuxAtendimento {
    public class MySQLConnection {

        #region CONEXAO

        private MySqlConnection con;
        /// <summary>
        /// The server host is read from PTServerManager once, when the instance is constructed.
        /// </summary>
        private string conString = "server=" + PTServerManager.GetPTServer() + ";database=PRINTERTUX;Uid=printertux;Pwd=YOUR_PASSWORD;CHARSET=utf8";

        /// <summary>
        /// Replaces con on every call; CloseConnection must follow so the connection is released.
        /// </summary>
        private void OpenConnection() {
            con = new MySqlConnection(conString);
            con.Open();            
        }

        private void CloseConnection() {
            con.Close();           
            con.Dispose();
        }

        #endregion

        #region CLASS_METODOS

        public string GetSimpleData (string query, string campo) {
            // Passes an empty parameter array so the same code path runs with no bindings.
            return GetSimpleData(query, campo, new MySqlParameter[0]);
        }

        public string GetSimpleData (string query, string campo, params MySqlParameter[] parametros) {
            OpenConnection();
            // Stays "" when any step throws.
            string res = "";
            try {
                MySqlCommand command = con.CreateCommand();
                command.CommandText = query;
                if (parametros != null)
                    command.Parameters.AddRange(parametros);
                MySqlDataReader Reader = command.ExecuteReader();

                // Only the first row is used. With no rows, reading campo throws, which shows the
                // dialog and returns "".
                Reader.Read();
                res = Reader[campo].ToString();
            }
            catch(Exception e) {
                PTMessages objMsg = new PTMessages("Erro ao consultar banco de dados: " + e.Message);
                objMsg.ShowDialog();
                objMsg.Dispose();
            }
            finally {
                CloseConnection();
            }
            return res;
        }

        public DataTable GetDataTable(string query, params MySqlParameter[] parametros) {
            OpenConnection();
            DataTable resTable = new DataTable();
            try {
                MySqlDataAdapter ms = new MySqlDataAdapter(query, con);
                ms.SelectCommand.Parameters.AddRange(parametros);
                ms.Fill(resTable);

            }
            catch (Exception e) {
                PTMessages objMsg = new PTMessages("Erro ao consultar banco de dados: " + e.Message);
                objMsg.ShowDialog();
                objMsg.Dispose();
            }
            finally {
                CloseConnection();
            }
            return resTable;
        }

        public bool ExecuteSQL(string query, params MySqlParameter[] parametros) {
            bool ret = false;
            OpenConnection();
            try {
                MySqlCommand command = con.CreateCommand();
                command.CommandText = query;
                command.Parameters.AddRange(parametros);
                command.ExecuteReader();

                // Set only when execution finished without an exception.
                ret = true;
            }
            catch (Exception e) {
                PTMessages objMsg = new PTMessages("Erro ao consultar banco de dados: " + e.Message);
                objMsg.ShowDialog();
                objMsg.Dispose();
            }
            finally {
                CloseConnection();
            }
            return ret;
        }

        #endregion
    }
}
