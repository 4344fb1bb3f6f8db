using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace SoltaRia.GooPatient.Domain
{
    /// <summary>
    /// Entity Framework's settings for GooPatientContext, found by Entity Framework in this
    /// assembly.
    /// </summary>
    public class GooPatientDbConfiguration : DbConfiguration
    {
        public GooPatientDbConfiguration()
        {
            SetProviderFactoryResolver(new SQLiteFactoryResolver());
        }

        /// <summary>
        /// The .NET Standard build of SQLiteConnection does not name its provider factory, which
        /// Entity Framework asks it for.
        /// </summary>
        private class SQLiteFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteProviderFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
