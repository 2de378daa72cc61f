using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CertifSpec.Model
{
    /// <summary>
    /// A course certificate: the person's fields D1..D8, F4 and the grades per subject.
    /// </summary>
    public class Certificate
    {
        public Certificate()
        {
            // Never null, so a new certificate can take grades at once; an observable list lets the
            // grid add rows.
            this.Grades = new ObservableCollection<Grade>();
        }

        public int Id { get; set; }
        public string D1 { get; set; }
        public string D2 { get; set; }
        public DateTime D3 { get; set; }
        public string D4 { get; set; }
        public DateTime D5 { get; set; }
        public string D6 { get; set; }
        public string D7 { get; set; }
        public string D8 { get; set; }
        public string F4 { get; set; }

        // Virtual, so a stored certificate loads its grades when they are first read.
        public virtual ICollection<Grade> Grades { get; set; }
    }
}
