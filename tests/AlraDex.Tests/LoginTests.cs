/*
 * Checks sign-in and error handling against a live database. Sign-in is judged by the rows in the
 * first returned table, and a failing stored procedure must reach the caller as a SqlException.
 */
using System.Data;
using System.Data.SqlClient;
using AlraDex.Business;
using AlraDex.Data;
using Xunit;

namespace AlraDex.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SeededAdministratorSignsIn()
        {
            DataTable t = new LogClass().IsUserAuthenticated(new PropLogin { username = "admin", password = "admin" }).Tables[0];
            Assert.Equal("Admin", ((DataRow)Assert.Single(t.Rows))["UserType"]);
            // A wrong password gives an empty first table, not an exception or a missing table.
            Assert.Empty(new LogClass().IsUserAuthenticated(new PropLogin { username = "admin", password = "wrong" }).Tables[0].Rows);
        }

        [Fact]
        public void DatabaseErrorSurfacesAsSqlException()
        {
            var cmd = new SqlCommand { CommandType = CommandType.StoredProcedure, CommandText = "sp_no_such_procedure" };
            var ex = Assert.Throws<SqlException>(() => new Generic().Get(cmd));
            Assert.Contains("sp_no_such_procedure does not exist", ex.Message);
        }
    }
}
