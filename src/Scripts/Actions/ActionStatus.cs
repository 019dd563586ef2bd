/*
 * Declares four status values: ready, running, succeeded and failed.
 */
namespace Renlavex.Actions
{
    public enum Status { Ready, Running, Succeeded, Failed };
}
