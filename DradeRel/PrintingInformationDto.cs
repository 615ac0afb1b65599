namespace DradeRel
{
    /// <summary>
    /// What a label job asks for: margins in inches, the page to print, portrait or landscape, the
    /// number of copies and the printer.
    /// </summary>
    public class PrintingInformationDto
    {
        public decimal MarginTop { get; set; }
        public decimal MarginBottom { get; set; }
        public decimal MarginLeft { get; set; }
        public decimal MarginRight { get; set; }
        public string callBackURL { get; set; }
        public bool isPotrait { get; set; }
        public int specimenCount { get; set; }
        public string PrinterName { get; set; }
    }
}
