/*
 * Chooses which SqlCommand call ExecuteSqlCommand.Ask runs.
 */
namespace WBPudelkoFunctions
{
    public enum SqlCommandExecuteMethod
    {
        ExecuteNonQuery,
        ExecuteReader,
        ExecuteScalar,
        ExecuteXmlReader
    }
}
