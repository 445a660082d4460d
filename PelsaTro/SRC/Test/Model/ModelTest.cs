namespace PelsaTro.SRC.Test.Model
{
    /// <summary>
    /// One row of AdapterTestRecycler: the text its step field shows.
    /// </summary>
    public class ModelTest
    {
        public string edtText { get; set; }
    }
}
