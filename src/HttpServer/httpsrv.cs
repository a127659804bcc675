/*
 * Holds server bindings, each an IP endpoint, a directory and an enabled flag, and answers
 * questions over the whole set, such as whether all are enabled and which port follows the highest
 * in use.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using HttpServer.Bindings;

namespace HttpServer {
    internal class ServerBindingCollection {
        private readonly List<ServerBinding> bindings;

        /// <summary>
        /// Exposes the live list, not a copy.
        /// </summary>
        public IReadOnlyCollection<ServerBinding> Items => bindings;

        public ServerBindingCollection() {
            bindings = new List<ServerBinding>();
        }

        /// <summary>
        /// ToList copies the sequence, so later changes to the source do not reach this collection.
        /// </summary>
        public ServerBindingCollection(IEnumerable<ServerBinding> items) {
            bindings = items.ToList();
        }

        /// <summary>
        /// True when empty, since All finds no binding to fail.
        /// </summary>
        public bool AllEnabled => Items.All(binding => binding.Enabled);

        public bool IsEmpty => !Items.Any();

        /// <summary>
        /// Ports 8080 and 8081 give 8082; Max throws on an empty collection.
        /// </summary>
        public int NextPort => Items.Max(binding => binding.EndPoint.Port) + 1;

        public void Add(ServerBinding binding) {
            bindings.Add(binding);
        }

        public void AddRange(IEnumerable<ServerBinding> items) {
            bindings.AddRange(items);
        }

        public void Clear() {
            bindings.Clear();
        }
    }
}

namespace HttpServer.Bindings {
    internal class ServerBinding {
        private DirectoryInfo directory;
        private IPEndPoint endPoint;
        private bool enabled;

        public DirectoryInfo Directory {
            get { return directory; }
            set { directory = value; }
        }

        public IPEndPoint EndPoint {
            get { return endPoint; }
            set { endPoint = value; }
        }

        public bool Enabled {
            get { return enabled; }
            set { enabled = value; }
        }

        public bool HasDirectory => Directory != null;
    }
}
