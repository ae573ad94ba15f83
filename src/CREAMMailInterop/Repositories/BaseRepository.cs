/*
 * Base for repositories that share one data access object; disposing a repository also disposes
 * that object for every other holder.
 */
using CREAMMailInterop.DAO;

namespace CREAMMailInterop.Repositories
{
    abstract class BaseRepository : System.IDisposable
    {
        protected IDataAccess _dao;

        internal BaseRepository(IDataAccess dao)
        {
            _dao = dao;
        }

        #region IDisposable Members
        public void Dispose()
        {
            _dao.Dispose();
        }

        #endregion
    }
}
