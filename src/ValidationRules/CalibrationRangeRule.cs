/*
 * WPF validation rule that accepts text only when it parses as an integer within the inclusive
 * Min–Max range; non-numeric text and out-of-range values each get their own error message.
 */
using System;
using System.Windows.Controls;
using System.Globalization;

namespace CertifSpec.ValidationRules
{
    /// <summary>
    /// Диапозон кода вида оценки 
    /// </summary>
    public class CalibrationRangeRule : ValidationRule
    {
        public CalibrationRangeRule() { }
        int _min;

        public int Min
        {
            get { return this._min; }

            set
            {
                this._min = value;
               
            }
        }

        int _max;

        public int Max
        {
            get { return this._max; }

            set
            {
                this._max = value;
                
            }
        }

        /// <summary>
        /// Переопределение метода проверки 
        /// </summary>
        /// <param name="value"> проверяемое значение в объекте Strig </param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Empty text skips parsing and is checked as 0. With Min 1 it fails the range test;
            // with Min 0 it passes.
            int output = 0;

            try
            {
                // A null value throws on Length and a non-string value throws on the cast. Both
                // are caught below and reported as non-numeric, with the exception message
                // appended.
                if (((string)value).Length > 0)
                {
                    output = Int32.Parse((String)value);
                    
                }

            }
            catch (Exception e)
            {
                return new ValidationResult(false, "Нечисловые символы " + e.Message);
            }

            // Both bounds are inclusive. With Min 1 and Max 5, "5" passes and "7" fails with a
            // message showing "1 - 5".
            if (output < Min || output > Max)
            {

                return new ValidationResult(false,
                    "Введите число в диапозоне: " + Min + " - " + Max + ".");

            }

            return new ValidationResult(true, null);

        }
    }
}
