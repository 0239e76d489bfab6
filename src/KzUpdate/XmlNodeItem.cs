/*
 * One version entry: the form shows Title in its list and Describtion in its text box.
 */
namespace KzUpdate
{
    public class XmlNodeItem
    {
        public string Title { get; set; }
        public string Date { get; set; }
        public string Url { get; set; }
        public string IsCopyConfig { get; set; }
        public string Describtion { get; set; }
    }
}
