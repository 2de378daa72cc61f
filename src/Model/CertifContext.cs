using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace CertifSpec.Model
{
    /// <summary>
    /// The store: the SQLite file Certif.db in the working folder; its tables are made when missing.
    /// </summary>
    [DbConfigurationType(typeof(CertifConfiguration))]
    public class CertifContext : DbContext
    {
        static CertifContext()
        {
            // The tables are made below, not by an initializer.
            Database.SetInitializer<CertifContext>(null);
        }

        public CertifContext() : base(new SQLiteConnection("Data Source=Certif.db"), true)
        {
            this.Database.ExecuteSqlCommand(
                "CREATE TABLE IF NOT EXISTS Certificates (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
                "D1 TEXT, D2 TEXT, D3 DATETIME NOT NULL, D4 TEXT, D5 DATETIME NOT NULL, D6 TEXT, D7 TEXT, D8 TEXT, F4 TEXT);" +
                "CREATE TABLE IF NOT EXISTS GradeNames (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT);" +
                "CREATE TABLE IF NOT EXISTS Grades (Id INTEGER PRIMARY KEY AUTOINCREMENT, NameId INTEGER NOT NULL, " +
                "NbHours INTEGER NOT NULL, MarkId INTEGER NOT NULL, Certificate_Id INTEGER REFERENCES Certificates (Id));");
        }

        public DbSet<Certificate> Certificates { get; set; }
        public DbSet<Grade> Grades { get; set; }
        public DbSet<GradeName> GradeNames { get; set; }
    }

    /// <summary>
    /// Registers the SQLite provider in code, so neither the program nor the tests need a config file.
    /// </summary>
    public class CertifConfiguration : DbConfiguration
    {
        public CertifConfiguration()
        {
            this.SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            this.SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            this.SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
        }
    }
}
