/*
 * Contract for a SQLite helper that hands out the control database connection and opens or closes
 * it.
 */
using System.Data.SQLite;

namespace DradeRel
{
    interface IDbContext
    {
        SQLiteConnection GetControlDBConnection();
        void OpenConnection();
        void CloseConnection();
    }
}
