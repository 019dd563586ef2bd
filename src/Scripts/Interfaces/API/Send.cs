/*
 * Callback type taking a format string plus send and log flags.
 */
using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Api
{
    public delegate void Send(string format, bool send, bool log);
}
