/*
 * Chooses which IDataAccess implementation DAOFactory creates: mock tables or Access.
 */
namespace CREAMMailInterop
{
    public enum DataAccessLayers {Mock, MSAccess}
}
