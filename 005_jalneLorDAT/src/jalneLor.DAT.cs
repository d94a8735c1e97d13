/*
 * Returns the next group number by reading the highest cysalinPayeeGroupNo and adding one, using
 * its own connection, which is closed afterwards.
 */
using System;
using System.Data.SqlClient;

namespace jalneLor.DAT
{
    public class jalneLor01
    {
        public int getSystemNo(string tmpConnectionTxt)
        {
            SqlConnection cnn = new SqlConnection(tmpConnectionTxt);
            cnn.Open();

            try
            {
                string commandText = "SELECT Max(cysalinPayeeGroupNo) as MaxNo FROM [dbo].[cysalinPayeeGroupName]";
                using (SqlCommand command = new SqlCommand(commandText, cnn))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // On an empty table, MAX gives one row holding DBNull, so the loop
                            // ends and 1 is returned.
                            if (!reader[0].Equals(DBNull.Value))
                            {
                                // For example, a stored maximum of 7 gives 8.
                                return Convert.ToInt32(reader["MaxNo"]) + 1;
                            }
                        }
                    }
                    return 1;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs after both returns and rethrown errors.
                cnn.Close();
            }
        }
    }
}
