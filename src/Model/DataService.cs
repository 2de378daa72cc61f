/*
 * Gives create, read, update and delete access to certificates, their grades and grade names
 * through one Entity Framework CertifContext that lives until Dispose. Reads copy a DbSet into a
 * new ObservableCollection of tracked entities. Writes save at once and return the entity's Id or
 * 0. Some steps use raw SQL through Database.ExecuteSqlCommand, which the change tracker does not
 * see, so the tracked entities are then detached or corrected by hand.
 */
using CertifSpec.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;

namespace CertifSpec.Model
{
    public class DataService : IDataService, IDisposable
    {
        /// <summary>
        /// Shared by every method; entities handed out by the Get methods stay tracked by it, so
        /// edits made to them are written by whichever SaveChanges runs next.
        /// </summary>
        CertifContext context;

        public DataService()
        {
            context = new CertifContext();
        }

        public ObservableCollection<Certificate> GetCertificates()
        {
            ObservableCollection<Certificate> Dipls = new ObservableCollection<Certificate>();

            // Enumerating the DbSet queries the database on each call.
            foreach (Certificate dip in context.Certificates)
            {
                Dipls.Add(dip);
            }
            return Dipls;
        }

        public int CreateCertificate(Certificate dpl)
        {
            context.Certificates.Add(dpl);
            context.SaveChanges();
            // Read after SaveChanges, when EF has written back any store-generated key.
            return dpl.Id;
        }

        /// <summary>
        /// dpl is the tracked certificate or a rebuilt copy with its Id; SaveChanges writes every
        /// pending change there, not only dpl's.
        /// </summary>
        public int UpdateCertificate(Certificate dpl)
        {
            Certificate stored = context.Certificates.Find(dpl.Id);
            // Find returns the tracked instance, so equal references mean dpl's edits are already
            // tracked and only saving is needed.
            if (stored != dpl)
            {
                // The copy's fields and grades take the place of the stored ones.
                context.Database.ExecuteSqlCommand("DELETE FROM Grades WHERE Certificate_Id = {0}", dpl.Id);
                // These grade rows are already gone from the database, so they are detached to
                // keep SaveChanges from touching them; ToList snapshots the collection because
                // detaching can change it.
                foreach (Grade grd in stored.Grades.ToList())
                {
                    context.Entry(grd).State = EntityState.Detached;
                }
                // SetValues copies scalar properties only, which is why the grades are re-added
                // below.
                context.Entry(stored).CurrentValues.SetValues(dpl);
                foreach (Grade grd in dpl.Grades)
                {
                    // Adding to the tracked collection makes these grades tracked, so they are
                    // written on save.
                    stored.Grades.Add(grd);
                }
            }
            // only update the diploma itself
            context.SaveChanges();
            return dpl.Id;
        }

        public int DeleteCertificate(Certificate dpl)
        {
            // Grades go first so no grade row is left pointing at the removed certificate.
            context.Grades.RemoveRange(dpl.Grades);//刪除相關Grades
            context.Certificates.Remove(dpl);
            context.SaveChanges();

            return 0;
        }

        public ObservableCollection<GradeName> GetGradeNames()
        {
            ObservableCollection<GradeName> Spls = new ObservableCollection<GradeName>();

            foreach (GradeName spl in context.GradeNames)
            {
                Spls.Add(spl);
            }
            return Spls;
        }

        public int CreateGradeName(GradeName spl)
        {
            context.GradeNames.Add(spl);
            context.SaveChanges();
            return spl.Id;
        }

        public int UpdateGradeName(GradeName spl)
        {
            string updateCommand = "UPDATE GradeNames Set Name = {0} WHERE Id = {1}";
            // A null name is stored as an empty string.
            context.Database.ExecuteSqlCommand(updateCommand, spl.Name ?? string.Empty, spl.Id);
            context.SaveChanges();
            
            // The SQL update bypasses the context, so the tracked copy gets the new name here,
            // e.g. a tracked name "A" with Id 3 becomes spl.Name when spl.Id is 3.
            foreach (GradeName spl1 in context.GradeNames)
            {
                if (spl1.Id == spl.Id) spl1.Name = spl.Name;
            }

            return spl.Id;
        }

        public int DeleteGrade(Grade grd)
        {
            context.Grades.Remove(grd);
            context.SaveChanges();

            return 0;
        }

        public int DeleteGradeName(GradeName spl)
        {
            string deleteCommand1 = "DELETE FROM Grades  WHERE NameId = " + spl.Id.ToString();
            // Grades that use this name are deleted before the name row they refer to.
            context.Database.ExecuteSqlCommand(deleteCommand1);
            context.SaveChanges();

            string deleteCommand2 = "DELETE FROM GradeNames  WHERE Id = " + spl.Id.ToString();
            context.Database.ExecuteSqlCommand(deleteCommand2);
            context.SaveChanges();

            return 0;
        }

        //IDisposable************************************************
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                context.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
