/*
 * Keeps one process-wide GradeNameSingleton that owns a DataService, so grade names are loaded and
 * changed through a single shared context. Instance() creates it on first call and returns the
 * same object afterwards. GetGradeNames queries the database each time and returns a fresh
 * collection of tracked entities. Dispose releases the DataService's context.
 */
namespace CertifSpec.Singleton
{
    using CertifSpec.Model;
    using System;
    using System.Collections.ObjectModel;

    internal class GradeNameSingleton : IDisposable
    {
        private static GradeNameSingleton uniqueInstance;
        private readonly DataService _Proxy;

        /// <summary>
        /// Protected, so outside code goes through Instance().
        /// </summary>
        protected GradeNameSingleton() => _Proxy = new DataService();

        /// <summary>
        /// The same DataService the names are read through, so writes made with it affect those
        /// tracked entities.
        /// </summary>
        public DataService GetProxy { get => _Proxy; }

        /// <summary>
        /// Subjects關數讀取
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<GradeName> InitSubjectNames()
        {
            ObservableCollection<GradeName> nameList = new ObservableCollection<GradeName>();
            // Each call re-queries GradeNames and copies the result into a new collection.
            foreach (GradeName grp in _Proxy.GetGradeNames())
            {
                nameList.Add(grp);
            }
            return nameList;
        }

        /// <summary>
        /// Subjects關數回傳
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<GradeName> GetGradeNames() => InitSubjectNames();

        /// <summary>
        /// singletone：確保全局只有一個實例
        /// </summary>
        /// <returns></returns>
        public static GradeNameSingleton Instance()
        {
            // Start DataService only once.
            if (uniqueInstance == null)
                uniqueInstance = new GradeNameSingleton();

            return uniqueInstance;
        }

        //IDisposable************************************************
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Proxy.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
