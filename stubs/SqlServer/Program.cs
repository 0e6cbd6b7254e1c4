// A stand-in for SQL Server: a small TDS server for System.Data.SqlClient on 127.0.0.1 that runs
// each stored procedure call on MariaDB (pre-login without encryption, login, RPC requests).
//   SqlServer PORT [MARIADB-CONNECTION-STRING]   serve (default MariaDB: 127.0.0.1:3307 as root)
//   SqlServer --check SQLCLIENT-CONNECTION-STRING [SECONDS]   wait until a SqlClient login succeeds
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
    static async Task<int> Main(string[] args)
    {
        if (args.Length >= 2 && args[0] == "--check") return Check(args[1], args.Length > 2 ? int.Parse(args[2]) : 60);
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: SqlServer PORT [MARIADB-CONNECTION-STRING] | SqlServer --check CONNECTION-STRING [SECONDS]");
            return 2;
        }
        string mariaDb = args.Length > 1 ? args[1] : "Server=127.0.0.1;Port=3307;User ID=root";
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, MariaDB: {mariaDb}");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            client.NoDelay = true;
            _ = Task.Run(() => new Session(client, mariaDb).Run());
        }
    }

    static int Check(string connectionString, int seconds)
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        while (true)
        {
            try
            {
                using var c = new SqlConnection(connectionString);
                c.Open();
                Console.WriteLine($"SqlClient login to {c.DataSource} succeeded (database {c.Database}).");
                return 0;
            }
            catch (Exception e) when (DateTime.UtcNow < until) { _ = e; Thread.Sleep(500); }
            catch (Exception e) { Console.Error.WriteLine("SqlClient login failed: " + e.Message); return 1; }
        }
    }
}
