/*
 * Contract for printer chores: list installed printers, read and set the default printer, and set
 * page margins and an orientation passed as a short code.
 */
using System.Collections.Generic;

namespace DradeRel
{
    interface IPrinter
    {
        void setDefaultPrinter(string printerName);

        List<string> getMachinePrinterList();

        string getDefaultPrinter();

        void setmargins(decimal left, decimal right, decimal top, decimal bottom);

        void setOrientation(short mode);
    }
}
