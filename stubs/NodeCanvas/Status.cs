// Stand-in for NodeCanvas's Status: what a task or node returned.
namespace NodeCanvas
{
    public enum Status
    {
        Failure,
        Success,
        Running
    }
}
