// Part of the stand-in for SQL Server: one client connection, its login and its requests, each
// stored procedure call run on MariaDB.
using System.Collections.Concurrent;
using System.Data;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Session(TcpClient client, string mariaDb)
{
    sealed class Param { public string Name; public TType Type; public bool Output; public object Value; public int Ordinal; }
    sealed class TdsError(int number, string message) : Exception(message) { public int Number => number; }
    sealed record Declared(string Name, bool IsOut);

    static int lastSpid = 50;
    // Declared parameters per database and procedure name (MariaDB names are case-insensitive).
    static readonly ConcurrentDictionary<string, Declared[]> procs = new(StringComparer.OrdinalIgnoreCase);
    static readonly Regex bareName = new(@"^\s*(?:\[?\w+\]?\.)?\[?([\w$]+)\]?\s*;?\s*$");

    readonly NetworkStream net = client.GetStream();
    readonly int spid = Interlocked.Increment(ref lastSpid);
    int packetSize = 4096;
    string database;
    MySqlConnection my;
    volatile MySqlCommand running;

    public async Task Run()
    {
        try
        {
            var m = await Tds.Read(net);
            if (m?.Type != Tds.PreLogin) return;
            // Unlike SQL Server, which can negotiate TLS, this reply always refuses encryption, so
            // a client whose connection string demands it cannot connect.
            await Send(PreLoginReply());
            m = await Tds.Read(net);
            if (m?.Type != Tds.Login7 || !await Login(m.Data)) return;
            var next = Tds.Read(net);
            while ((m = await next) != null)
            {
                var w = new TdsWriter();
                if (m.Type == Tds.Attention)
                {
                    w.Done(Tds.DoneTok, Tds.DoneAttn, 0, 0);
                    await Send(w.ToArray());
                    next = Tds.Read(net);
                    continue;
                }
                if ((m.Status & 0x18) != 0) // RESETCONNECTION / RESETCONNECTIONSKIPTRAN
                {
                    await my.ResetConnectionAsync();
                    w.EnvChange(18, "", "");
                }
                var work = Handle(m, w);
                next = Tds.Read(net); // an ATTENTION may arrive while the procedure runs
                if (await Task.WhenAny(work, next) != work)
                {
                    var early = await next;
                    if (early == null || early.Type == Tds.Attention)
                    {
                        try { running?.Cancel(); } catch (Exception) { }
                        try { await work; } catch (Exception) { }
                        if (early == null) return;
                        w = new TdsWriter();
                        w.Done(Tds.DoneTok, Tds.DoneAttn, 0, 0);
                        await Send(w.ToArray());
                        next = Tds.Read(net);
                        continue;
                    }
                }
                await work;
                await Send(w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"spid {spid}: {e}"); }
        finally
        {
            if (my != null) await my.DisposeAsync();
            client.Dispose();
        }
    }

    Task Send(byte[] data) => Tds.Send(net, Tds.Reply, data, packetSize, spid);

    static byte[] PreLoginReply()
    {
        // Options VERSION, ENCRYPTION (ENCRYPT_NOT_SUP), INSTOPT (instance matches), MARS (off); 5-byte headers and 0xFF.
        return new byte[]
        {
            0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
            15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0,
        };
    }

    async Task<bool> Login(byte[] data)
    {
        var r = new TdsReader(data);
        int asked = BitConverter.ToInt32(data, 8);
        if (asked >= 512 && asked <= 32767) packetSize = asked;
        bool featureExt = (data[27] & 0x10) != 0;
        database = r.LoginString(68);
        var w = new TdsWriter();
        try
        {
            if (database.Length == 0) throw new TdsError(4060, "The SQL Server stand-in needs Initial Catalog in the connection string.");
            my = await OpenMariaDb();
        }
        catch (Exception e)
        {
            w.Error(e is TdsError t ? t.Number : 4060, 1, 14, $"Cannot open database \"{database}\" requested by the login. {e.Message}", "");
            w.Done(Tds.DoneTok, Tds.DoneError, 0, 0);
            await Send(w.ToArray());
            return false;
        }
        w.EnvChange(1, database, "master");
        w.EnvChange(7, Tds.Collation);
        w.LoginAck();
        if (featureExt) w.Bytes(new byte[] { 0xAE, 0xFF }); // FEATUREEXTACK: no feature taken
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(Tds.DoneTok, 0, 0, 0);
        await Send(w.ToArray());
        return true;
    }

    async Task<MySqlConnection> OpenMariaDb()
    {
        var csb = new MySqlConnectionStringBuilder(mariaDb)
        {
            Database = database, AllowUserVariables = true, TreatTinyAsBoolean = false,
            GuidFormat = MySqlGuidFormat.None, ConvertZeroDateTime = true,
        };
        var c = new MySqlConnection(csb.ConnectionString);
        await c.OpenAsync();
        return c;
    }

    async Task Handle(Tds.Message m, TdsWriter w)
    {
        var r = new TdsReader(m.Data);
        try
        {
            if (m.Type == Tds.SqlBatch)
            {
                r.SkipAllHeaders();
                string text = r.Ucs2((r.Length - r.Pos) / 2);
                string name = bareName.Match(text) is { Success: true } g ? g.Groups[1].Value : null;
                // SQL Server runs any T-SQL batch; here the batch must be just a procedure name,
                // optionally with one qualifier, and it is called without arguments.
                if (name == null) throw new TdsError(50000, "The SQL Server stand-in runs stored procedures only; the batch must be a procedure name.");
                long n = await Call(name, new List<Param>(), w);
                w.Done(Tds.DoneTok, n < 0 ? Tds.DoneError : Tds.DoneCount, 0, Math.Max(n, 0));
                return;
            }
            if (m.Type != Tds.Rpc) throw new TdsError(50000, $"The SQL Server stand-in does not take TDS requests of type {m.Type}.");
            r.SkipAllHeaders();
            while (true)
            {
                var (name, ps) = ReadRpc(r);
                long n = await Call(name, ps, w);
                bool more = !r.End;
                if (more) r.U8(); // batch separator of several RPCs in one request
                w.Done(Tds.DoneProcTok, (ushort)((n < 0 ? Tds.DoneError : Tds.DoneCount) | (more ? Tds.DoneMore : 0)), 0, Math.Max(n, 0));
                if (!more) break;
            }
        }
        catch (Exception e)
        {
            w.Error(e is TdsError t ? t.Number : 50000, 1, 16, e.Message, "");
            w.Done(m.Type == Tds.Rpc ? Tds.DoneProcTok : Tds.DoneTok, Tds.DoneError, 0, 0);
        }
    }

    // One RPC: its name (sp_executesql's statement when it names a procedure) and its parameters.
    static (string, List<Param>) ReadRpc(TdsReader r)
    {
        int len = r.U16();
        string name = len == 0xFFFF ? null : r.Ucs2(len);
        int procId = len == 0xFFFF ? r.U16() : 0;
        r.U16(); // option flags
        var ps = new List<Param>();
        while (!r.End)
        {
            int nameLen = r.U8();
            if (nameLen is 0xFF or 0xFE) { r.Pos--; break; } // separator before the next RPC
            var p = new Param { Name = r.Ucs2(nameLen), Ordinal = ps.Count };
            p.Output = (r.U8() & 1) != 0;
            p.Type = TType.ReadInfo(r);
            p.Value = p.Type.ReadValue(r);
            ps.Add(p);
        }
        // Of the system procedures SQL Server accepts by id, only sp_executesql is taken here, and
        // only when its statement is a bare procedure name; its remaining parameters go to that
        // procedure.
        if (procId == 10 && ps.Count > 0) // sp_executesql: @stmt, @params, then the values
        {
            name = ps[0].Value as string;
            ps.RemoveRange(0, Math.Min(2, ps.Count));
        }
        else if (procId != 0) throw new TdsError(2812, $"The SQL Server stand-in does not run system procedure {procId}.");
        var bare = bareName.Match(name ?? "");
        if (!bare.Success) throw new TdsError(2812, $"Could not find stored procedure '{name}'.");
        return (bare.Groups[1].Value, ps);
    }

    // Runs one procedure on MariaDB and writes its result sets, return status and output values.
    // Returns the rows it changed, or -1 after writing the error.
    async Task<long> Call(string name, List<Param> ps, TdsWriter w)
    {
        int safe = w.Length;
        try
        {
            if (my.State != ConnectionState.Open) { await my.DisposeAsync(); my = await OpenMariaDb(); }
            var decl = await Declare(name);
            using var cmd = new MySqlCommand { Connection = my };
            var args = new List<string>();
            var set = new List<string>();
            var outs = new List<(Param P, string Var)>();
            foreach (var p in ps)
            {
                var d = decl?.FirstOrDefault(x => x.Name.Equals(p.Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                if (decl != null && d == null) throw new TdsError(8145, $"{p.Name} is not a parameter for procedure {name}.");
                if (ps.Count(x => x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase)) > 1)
                    throw new TdsError(8143, $"Parameter '{p.Name}' was supplied multiple times.");
                if (p.Output && d is { IsOut: false })
                    throw new TdsError(8162, $"The formal parameter \"{p.Name}\" was not declared as an OUTPUT parameter, but the actual parameter passed in requested output.");
            }
            for (int i = 0; i < (decl?.Length ?? 0); i++)
            {
                var p = ps.FirstOrDefault(x => x.Name.TrimStart('@').Equals(decl[i].Name, StringComparison.OrdinalIgnoreCase));
                // A declared parameter the call leaves out gets NULL, where SQL Server would use
                // the parameter's default or raise error 201 if it has none.
                cmd.Parameters.AddWithValue("@p" + i, p?.Value ?? DBNull.Value);
                if (!decl[i].IsOut) { args.Add("@p" + i); continue; }
                set.Add($"@_o{i} = @p{i}");
                args.Add("@_o" + i);
                if (p?.Output == true) outs.Add((p, "@_o" + i));
            }
            long before = await Changes(cmd);
            if (set.Count > 0)
            {
                cmd.CommandText = "SET " + string.Join(", ", set);
                await cmd.ExecuteNonQueryAsync();
            }
            cmd.CommandText = $"CALL `{name}`({string.Join(", ", args)})";
            running = cmd;
            await using (var rd = await cmd.ExecuteReaderAsync())
            {
                do
                {
                    if (rd.FieldCount == 0) continue;
                    // Column types follow the .NET type MariaDB returns, not the declared SQL
                    // type: every text column goes out as nvarchar(max), every decimal with
                    // precision 38, and date columns as datetime.
                    var cols = rd.GetColumnSchema().Select(c => (c.ColumnName, TType.ForColumn(c.DataType, c.NumericScale ?? 0, c is MySqlDbColumn { ProviderType: MySqlDbType.Bit, ColumnSize: 1 }))).ToList();
                    w.ColMetadata(cols);
                    safe = w.Length;
                    var values = new object[cols.Count];
                    long rows = 0;
                    while (await rd.ReadAsync())
                    {
                        for (int i = 0; i < values.Length; i++) values[i] = rd.GetValue(i);
                        w.Row(cols, values);
                        safe = w.Length;
                        rows++;
                    }
                    w.Done(Tds.DoneInProcTok, Tds.DoneMore | Tds.DoneCount, Tds.CmdSelect, rows);
                    safe = w.Length;
                } while (await rd.NextResultAsync());
            }
            running = null;
            long changed = await Changes(cmd) - before;
            // The return status is always 0, where SQL Server sends the value of the procedure's
            // RETURN statement.
            w.ReturnStatus(0);
            safe = w.Length;
            if (outs.Count > 0)
            {
                cmd.CommandText = "SELECT " + string.Join(", ", outs.Select(o => o.Var));
                await using var rd = await cmd.ExecuteReaderAsync();
                await rd.ReadAsync();
                for (int i = 0; i < outs.Count; i++)
                {
                    var (p, value) = (outs[i].P, rd.GetValue(i));
                    if (value is string s && s.Length > p.Type.MaxOutput) value = s[..p.Type.MaxOutput];
                    if (value is byte[] b && b.Length > p.Type.MaxOutput) value = b[..p.Type.MaxOutput];
                    // Output values go back in the type ForOutput picks, with strings as
                    // nvarchar(max) and money as decimal(19,4), where SQL Server uses each
                    // parameter's declared type.
                    w.ReturnValue(p.Ordinal, p.Name, p.Type.ForOutput(), value);
                    safe = w.Length;
                }
            }
            return changed;
        }
        catch (Exception e)
        {
            running = null;
            w.Truncate(safe);
            // MariaDB error numbers pass through unchanged, so they are not the ones SQL Server
            // gives for the same fault.
            w.Error(e switch { MySqlException x => x.Number, TdsError t => t.Number, _ => 50000 }, 1, 16, e.Message, name);
            if (e is not (MySqlException or TdsError)) Console.Error.WriteLine($"spid {spid}, {name}: {e}");
            return -1;
        }
    }

    // Rows written, updated or deleted by this session so far; MariaDB counts its internal temporary
    // tables apart, but window functions add their internal updates to Handler_update.
    static async Task<long> Changes(MySqlCommand cmd)
    {
        cmd.CommandText = "SELECT SUM(VARIABLE_VALUE) FROM information_schema.SESSION_STATUS WHERE VARIABLE_NAME IN ('HANDLER_WRITE', 'HANDLER_UPDATE', 'HANDLER_DELETE')";
        return Convert.ToInt64(await cmd.ExecuteScalarAsync());
    }

    // The procedure's parameters in declared order, or null when it does not exist (MariaDB then says so).
    async Task<Declared[]> Declare(string name)
    {
        string key = database + "." + name;
        if (procs.TryGetValue(key, out var known)) return known;
        using var cmd = new MySqlCommand(
            "SELECT p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p " +
            "ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ROUTINE_TYPE = 'PROCEDURE' AND p.ORDINAL_POSITION > 0 " +
            "WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", my);
        cmd.Parameters.AddWithValue("@name", name);
        var list = new List<Declared>();
        bool exists = false;
        await using (var rd = await cmd.ExecuteReaderAsync())
            while (await rd.ReadAsync())
            {
                exists = true;
                if (rd.IsDBNull(0)) continue;
                list.Add(new Declared(rd.GetString(0), rd.GetString(1) != "IN"));
            }
        return exists ? procs[key] = list.ToArray() : null;
    }
}
