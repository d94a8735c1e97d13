/*
 * Supplies the SQL text that GenericADORepository runs to select, insert, delete and update
 * cysalinPayeeGroupName rows, using the connection string and provider passed to the constructor.
 * The select, delete and update templates filter on cysalinPayeeGroupNo, and a null value for that
 * parameter matches every row.
 */
using System;
using System.Data.Common;
using System.Data.Objects;
using Core.Repository;
using jalneLor.Interface;
using jalneLor.Domain;
using MyLibrary;

namespace jalneLor.Repository
{
	/// <summary>
	/// Repository for cysalinPayeeGroupName rows; it only supplies SQL text, and the base class runs it
	/// against the given connection string and provider.
	/// </summary>
	public class cysalinPayeeGroupNameRepository : GenericADORepository<cysalinPayeeGroupNameX>, IDisposable
	{
		#region 建構式
		public cysalinPayeeGroupNameRepository(string pConnectionString, string pProviderName)
			: base(pConnectionString, pProviderName)
		{
		}
		#endregion

		#region Override SQL

		protected override string SelectSQL()
		{
			// A null @cysalinPayeeGroupNo turns the filter off, so all rows come back, ordered by
			// group number.
			string SQL = @"
SELECT TOP 100 PERCENT *
    FROM cysalinPayeeGroupName A
    WHERE 1 = 1
	  AND (A.cysalinPayeeGroupNo = @cysalinPayeeGroupNo OR @cysalinPayeeGroupNo IS NULL)
    ORDER BY  A.cysalinPayeeGroupNo
";
			return SQL;
		}

		protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
		{
			string SQL = @"
SELECT TOP 100 PERCENT *
    FROM cysalinPayeeGroupName A
    WHERE 1 = 1
    ORDER BY  A.cysalinPayeeGroupNo
";

			// This template has no parameter filter, so any narrowing comes only from the pWHERE
			// fragment that SelectExtension combines with it.
			return SQL.SelectExtension(pSELECT, pWHERE, pORDER);
		}

		protected override string InsertSQL()
		{
			// The parameter names match the column names, so each of the five values must be bound
			// under these names.
			string SQL = @"
INSERT INTO cysalinPayeeGroupName
    (
	  cysalinPayeeGroupNo,
cysalinPayeeGroupName,
CreateDate,
StopFlag,
StopDate

	)
VALUES
    (
@cysalinPayeeGroupNo,
@cysalinPayeeGroupName,
@CreateDate,
@StopFlag,
@StopDate

	)
";

			return SQL;
		}

		protected override string DeleteSQL(string pWHERE)
		{
			// With a null @cysalinPayeeGroupNo this deletes every row unless pWHERE adds a
			// condition.
			string SQL = @"
DELETE A
    FROM cysalinPayeeGroupName A
    WHERE 1 = 1
	AND (A.cysalinPayeeGroupNo = @cysalinPayeeGroupNo OR @cysalinPayeeGroupNo IS NULL)

";

			return SQL.DeleteSqlExtension(pWHERE);
		}

		protected override string UpdateSQL(string pSET, string pWHERE)
		{
			// The same @cysalinPayeeGroupNo both sets the key column and picks the row, so the key
			// keeps its value; a null value matches every row.
			string SQL = @"
UPDATE A
    SET 
cysalinPayeeGroupNo = @cysalinPayeeGroupNo,
cysalinPayeeGroupName = @cysalinPayeeGroupName,
CreateDate = @CreateDate,
StopFlag = @StopFlag,
StopDate = @StopDate

    FROM cysalinPayeeGroupName A
    WHERE 1 = 1
	AND (A.cysalinPayeeGroupNo = @cysalinPayeeGroupNo OR @cysalinPayeeGroupNo IS NULL)

";

			return SQL.UpdateSqlExtension(pSET, pWHERE);
		}
		#endregion
	}
}
