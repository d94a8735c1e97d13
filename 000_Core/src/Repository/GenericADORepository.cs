/*
 * A derived class supplies each operation's SQL, and every public call goes through Run. Run opens
 * the single shared connection, binds parameters, executes and closes it again. Query adds the
 * reader-to-entity mapping on top of Run for Select and SelectAny. Because the one connection is
 * opened on every call, calls on one instance must not overlap. Dispose releases the connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Core.Repository
{
    /// <summary>
    /// Runs the SQL that a repository supplies through the ADO.NET provider named by pProviderName.
    /// Every property of the entity is bound as @name (null as DBNull), with any extra named values
    /// beside them; result columns are mapped to the entity's properties by name.
    /// </summary>
    public abstract class GenericADORepository<T> : IDisposable where T : new()
    {
        private readonly DbConnection _connection;

        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            // DbProviderFactories looks the provider up by its invariant name and throws for a
            // name that isn't registered, before any SQL runs.
            _connection = DbProviderFactories.GetFactory(pProviderName).CreateConnection();
            _connection.ConnectionString = pConnectionString;
        }

        protected abstract string SelectSQL();
        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);
        protected abstract string InsertSQL();
        protected abstract string DeleteSQL(string pWHERE);
        protected abstract string UpdateSQL(string pSET, string pWHERE);

        public List<T> Select(T pEntity)
        {
            // The whole entity is passed, so every property becomes a parameter and the SQL picks
            // the ones it uses.
            return Query(SelectSQL(), pEntity, null);
        }

        public List<T> SelectAny(T pEntity, string pSELECT, string pWHERE, string pORDER)
        {
            return Query(SelectAnySQL(pSELECT, pWHERE, pORDER), pEntity, null);
        }

        public int Insert(T pEntity)
        {
            return Run(InsertSQL(), pEntity, null, command => command.ExecuteNonQuery());
        }

        /// <summary>
        /// pValues are bound after the entity's properties and replace any of the same name. This
        /// lets a caller bind a key under a name the entity lacks, such as an old key beside the
        /// new value.
        /// </summary>
        public int Update(T pEntity, string pSET, string pWHERE, IDictionary<string, object> pValues = null)
        {
            return Run(UpdateSQL(pSET, pWHERE), pEntity, pValues, command => command.ExecuteNonQuery());
        }

        public int Delete(T pEntity, string pWHERE = null)
        {
            return Run(DeleteSQL(pWHERE), pEntity, null, command => command.ExecuteNonQuery());
        }

        public void Dispose()
        {
            _connection.Dispose();
        }

        private List<T> Query(string pSQL, T pEntity, IDictionary<string, object> pValues)
        {
            return Run(pSQL, pEntity, pValues, command =>
            {
                var datas = new List<T>();
                using (var reader = command.ExecuteReader())
                {
                    // Columns are matched to properties once per result by exact, case-sensitive
                    // name. A column with no such property yields null and is skipped on every
                    // row.
                    var properties = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => typeof(T).GetProperty(reader.GetName(i))).ToArray();
                    while (reader.Read())
                    {
                        var data = new T();
                        for (int i = 0; i < properties.Length; i++)
                        {
                            if (properties[i] == null || reader.IsDBNull(i))
                                continue;
                            // Converts to a nullable property's underlying type: a database
                            // integer for an int? property goes through ChangeType to int. A
                            // DBNull value leaves the property at its default.
                            var type = Nullable.GetUnderlyingType(properties[i].PropertyType) ?? properties[i].PropertyType;
                            properties[i].SetValue(data, Convert.ChangeType(reader.GetValue(i), type));
                        }
                        datas.Add(data);
                    }
                }
                return datas;
            });
        }

        private TResult Run<TResult>(string pSQL, T pEntity, IDictionary<string, object> pValues, Func<DbCommand, TResult> pRun)
        {
            // Closed in finally, so the connection closes even when the command or pRun throws.
            // pRun must therefore finish reading inside this call, as Query does.
            _connection.Open();
            try
            {
                using (var command = _connection.CreateCommand())
                {
                    command.CommandText = pSQL;
                    // Every public property of pEntity is read, nulls included. For example, an
                    // entity with No "7" and Name null binds @No = "7" and @Name = DBNull.
                    var values = typeof(T).GetProperties().ToDictionary(p => p.Name, p => p.GetValue(pEntity));
                    foreach (var value in pValues ?? new Dictionary<string, object>())
                        values[value.Key] = value.Value;
                    foreach (var value in values)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@" + value.Key;
                        parameter.Value = value.Value ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                    return pRun(command);
                }
            }
            finally
            {
                _connection.Close();
            }
        }
    }
}
