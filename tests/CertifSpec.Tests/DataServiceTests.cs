/*
 * Runs DataService against the real Certif.db file that CertifContext creates in the working
 * folder. The helpers create subjects through the shared GradeNameSingleton proxy and save
 * certificates through short-lived DataService instances. Load reads back through a fresh service,
 * so the assertions check stored rows. The tests cover saving a certificate with its grades,
 * updating a loaded certificate or a rebuilt copy of it, and whether deleting a certificate or a
 * subject also removes the grades that depend on it.
 */
using System;
using System.Linq;
using CertifSpec.Model;
using CertifSpec.Singleton;
using Xunit;

// One SQLite file for all tests: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CertifSpec.Tests
{
    public class DataServiceTests
    {
        private static int NewSubject(string name)
        {
            // Returns the new subject's Id, which the tests then use as a grade's NameId.
            return GradeNameSingleton.Instance().GetProxy.CreateGradeName(new GradeName { Name = name });
        }

        private static Certificate SaveCertificate(string d1, params int[] nameIds)
        {
            // D3 and D5 map to NOT NULL columns, so both get dates; D4 and D6 to D8 stay null,
            // which their TEXT columns allow.
            var dpl = new Certificate { D1 = d1, D2 = "Иван", D3 = new DateTime(2026, 12, 1), D5 = new DateTime(2026, 12, 14), F4 = "72" };
            foreach (int nameId in nameIds)
            {
                dpl.Grades.Add(new Grade { NameId = nameId, NbHours = 36, MarkId = 5 });
            }
            // The service is disposed right after saving, so later reads in the test go through
            // another context.
            using (var service = new DataService())
            {
                // The Id is copied back so callers can find the row again.
                dpl.Id = service.CreateCertificate(dpl);
            }
            return dpl;
        }

        private static Certificate Load(int id)
        {
            // A new DataService has a new context, so this reads the store, not a cache.
            return new DataService().GetCertificates().SingleOrDefault(c => c.Id == id);
        }

        [Fact]
        public void SavedCertificateComesBackWithItsGrades()
        {
            int math = NewSubject("Математика");
            int law = NewSubject("Право");
            Certificate saved = SaveCertificate("Петров " + Guid.NewGuid(), math, law);

            Assert.NotEqual(0, saved.Id);
            Certificate loaded = Load(saved.Id);
            Assert.Equal(saved.D1, loaded.D1);
            Assert.Equal(new DateTime(2026, 12, 14), loaded.D5);
            // Sorted before comparing, because read order is not what is tested; math was created
            // first, so with AUTOINCREMENT its Id is the smaller one.
            Assert.Equal(new[] { math, law }, loaded.Grades.Select(g => g.NameId).OrderBy(i => i));
        }

        [Fact]
        public void UpdateOfLoadedCertificateIsStored()
        {
            Certificate saved = SaveCertificate("Сидоров " + Guid.NewGuid(), NewSubject("Физика"));

            // One service both loads and updates, so the update is given the very instance this
            // context returned.
            using (var service = new DataService())
            {
                Certificate dpl = service.GetCertificates().Single(c => c.Id == saved.Id);
                dpl.D2 = "Пётр";
                // This edits a child grade, checking that an update stores grade changes and not
                // only the certificate's own fields.
                dpl.Grades.First().MarkId = 4;
                Assert.Equal(saved.Id, service.UpdateCertificate(dpl));
            }

            Certificate loaded = Load(saved.Id);
            Assert.Equal("Пётр", loaded.D2);
            Assert.Equal(4, loaded.Grades.Single().MarkId);
        }

        [Fact]
        public void SavingFormRebuiltAfterSubjectDeleteIsStored()
        {
            int kept = NewSubject("Логика");
            int gone = NewSubject("Рисование");
            Certificate saved = SaveCertificate("Орлов " + Guid.NewGuid(), kept, gone);

            using (var service = new DataService())
            {
                // The form shows the stored certificate, then Params deletes a subject and the
                // form is rebuilt as a copy with the same Id and new grades, as MainViewModel does.
                Certificate dpl = service.GetCertificates().Single(c => c.Id == saved.Id);
                Assert.Equal(2, dpl.Grades.Count);
                DataService proxy = GradeNameSingleton.Instance().GetProxy;
                // The subject is deleted through the proxy while this service still holds the
                // loaded certificate and both of its grades.
                proxy.DeleteGradeName(proxy.GetGradeNames().Single(g => g.Id == gone));

                // The copy is a separate object with the same Id as the instance this context
                // already holds; D3 and D5 are copied because their columns are NOT NULL.
                var copy = new Certificate { Id = dpl.Id, D1 = dpl.D1, D2 = "Олег", D3 = dpl.D3, D5 = dpl.D5 };
                copy.Grades.Add(new Grade { NameId = kept, NbHours = 36, MarkId = 3 });
                service.UpdateCertificate(copy);
            }

            Certificate loaded = Load(saved.Id);
            Assert.Equal("Олег", loaded.D2);
            // Single shows that only the copy's grade remains: both original grades are gone.
            Assert.Equal(3, loaded.Grades.Single().MarkId);
        }

        [Fact]
        public void DeletingCertificateRemovesItsGrades()
        {
            Certificate saved = SaveCertificate("Иванов " + Guid.NewGuid(), NewSubject("Химия"), NewSubject("Биология"));

            using (var service = new DataService())
            {
                service.DeleteCertificate(service.GetCertificates().Single(c => c.Id == saved.Id));
            }

            Assert.Null(Load(saved.Id));
            using (var context = new CertifContext())
            {
                // A raw query, because Certificate_Id is not a Grade property; an empty result
                // means no grade still points at the deleted certificate.
                Assert.Empty(context.Database.SqlQuery<int>("SELECT Id FROM Grades WHERE Certificate_Id = @p0", saved.Id).ToList());
            }
        }

        [Fact]
        public void CreatedSubjectIsListed()
        {
            string name = "Экономика " + Guid.NewGuid();
            int id = NewSubject(name);

            Assert.NotEqual(0, id);
            // A fresh DataService, so the listing is read from the store and not from the proxy
            // that created the subject.
            Assert.Contains(new DataService().GetGradeNames(), g => g.Id == id && g.Name == name);
        }

        [Fact]
        public void DeletingSubjectRemovesItAndItsGrades()
        {
            int kept = NewSubject("История");
            int gone = NewSubject("Черчение");
            Certificate saved = SaveCertificate("Кузнецов " + Guid.NewGuid(), kept, gone);

            DataService proxy = GradeNameSingleton.Instance().GetProxy;
            proxy.DeleteGradeName(proxy.GetGradeNames().Single(g => g.Id == gone));

            Assert.DoesNotContain(new DataService().GetGradeNames(), g => g.Id == gone);
            // Only the kept subject's grade is left, so deleting a subject also deletes the grades
            // that refer to it.
            Assert.Equal(new[] { kept }, Load(saved.Id).Grades.Select(g => g.NameId));
        }
    }
}
