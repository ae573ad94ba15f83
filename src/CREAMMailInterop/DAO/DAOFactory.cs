/*
 * Picks the data access implementation: MSAccess gives an AccessDAO, and Mock or any other value
 * gives a MockDAO.
 */
namespace CREAMMailInterop.DAO
{
    class DAOFactory
    {
        public static IDataAccess GetDAO(DataAccessLayers DAL, string connectionString)
        {
            switch(DAL)
            {
                case DataAccessLayers.MSAccess:
                    return new AccessDAO(connectionString);
                default:
                    return new MockDAO(connectionString);
            }
        }
    }
}
