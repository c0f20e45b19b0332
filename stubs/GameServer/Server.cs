// Stand-in for the game server (load balancer, gateway and game server in one): a console program
// listening on 127.0.0.1 that speaks the client's framing and answers its requests from accounts kept
// in memory. Usage:
//   GameServer [port] [--data GameData_Client.bytes] [--data-version N] [--client-version N]
// port: 10000 when left out, 0 for any free port (the first line printed names the port).
// --data: the game data the new players' start values come from (003_IxlaBex/Data's when left out).
// --data-version: the data version a login must carry (the data file's own version when left out);
// --client-version: the client version a login must carry (any when left out). A login that
// carries another version is refused (AccountLoginAck ERROR_DATAVERSION or ERROR_VERSION).
// Lines typed on its console (standard input) are commands: a method marked [Command("name")]
// in any part of this class runs `name rest-of-line`; `help` lists them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>Marks a Server method (string rest of the line) that runs a console command.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public readonly string Name;
        public CommandAttribute(string name) { Name = name; }
    }

    public partial class Server
    {
        public IPAddress Address = IPAddress.Loopback;
        public int Port;
        public AccountStore Accounts;
        public int DataVersion;
        public int? ClientVersion;

        // GetGatewayInfoAck sends the client back to this server; the connection it opens next is a
        // gateway connection. A ticket not taken within this time is dropped.
        static readonly TimeSpan TicketLife = TimeSpan.FromSeconds(30);
        readonly Queue<DateTime> _gatewayTickets = new Queue<DateTime>();

        public void AddGatewayTicket()
        {
            lock (_gatewayTickets)
                _gatewayTickets.Enqueue(DateTime.UtcNow);
        }

        public bool TakeGatewayTicket()
        {
            lock (_gatewayTickets)
            {
                while (_gatewayTickets.Count > 0)
                {
                    if (DateTime.UtcNow - _gatewayTickets.Dequeue() < TicketLife)
                        return true;
                }
                return false;
            }
        }

        readonly List<Connection> _connections = new List<Connection>();

        public void Add(Connection connection)
        {
            lock (_connections)
            {
                if (!_connections.Contains(connection))
                    _connections.Add(connection);
            }
        }

        public void Remove(Connection connection)
        {
            lock (_connections)
                _connections.Remove(connection);
        }

        /// <summary>The logged-in connections now (other players are reached through them).</summary>
        public List<Connection> Connections()
        {
            lock (_connections)
                return new List<Connection>(_connections);
        }

        /// <summary>The connection of a player now logged in, or null.</summary>
        public Connection ConnectionOf(ulong playerNo)
        {
            return Connections().Find(c => c.Account != null && c.Account.Player != null && c.Account.Player.No == playerNo);
        }

        /// <summary>Runs one console line; false when no command has its name.</summary>
        public bool RunCommand(string line)
        {
            string[] parts = line.Trim().Split(' ', 2);
            MethodInfo command = typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.GetCustomAttribute<CommandAttribute>()?.Name == parts[0]);
            if (command == null)
            {
                if (parts[0].Length > 0)
                    Console.WriteLine("GameServer commands: " + string.Join(", ", typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Select(m => m.GetCustomAttribute<CommandAttribute>()?.Name).Where(n => n != null)));
                return false;
            }
            try
            {
                command.Invoke(this, new object[] { parts.Length > 1 ? parts[1] : string.Empty });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("GameServer " + parts[0] + ": " + e.InnerException.Message);
            }
            return true;
        }

        public static int Main(string[] args)
        {
            int port = 10000;
            string dataPath = null;
            int? dataVersion = null;
            int? clientVersion = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": dataPath = args[++i]; break;
                    case "--data-version": dataVersion = int.Parse(args[++i]); break;
                    case "--client-version": clientVersion = int.Parse(args[++i]); break;
                    default: port = int.Parse(args[i]); break;
                }
            }
            dataPath = dataPath ?? StartData.FindDefault();
            if (dataPath == null)
            {
                Console.Error.WriteLine("GameServer: 003_IxlaBex/Data/GameData_Client.bytes not found; name it with --data");
                return 1;
            }
            StartData start = StartData.Load(dataPath);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Server server = new Server
            {
                Port = ((IPEndPoint)listener.LocalEndpoint).Port,
                Accounts = new AccountStore(start),
                DataVersion = dataVersion ?? start.DataVersion,
                ClientVersion = clientVersion,
            };
            Console.WriteLine("GameServer listening on " + server.Address + ":" + server.Port);
            Console.WriteLine("GameServer data " + dataPath + ": version " + start.DataVersion + ", start gold " + start.Gold
                + ", carats " + start.Carat + ", heroes " + string.Join(",", start.HeroKeys));

            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    server.RunCommand(line);
            }) { IsBackground = true, Name = "console" }.Start();

            for (int number = 1; ; number++)
            {
                TcpClient client = listener.AcceptTcpClient();
                Connection connection = new Connection(server, client, number);
                new Thread(connection.Run) { IsBackground = true, Name = "connection " + number }.Start();
            }
        }
    }
}
