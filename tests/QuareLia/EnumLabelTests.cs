using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using Xunit;

namespace PelsaTro.Tests
{
    // Tables and reports show enum values by their labels and read them back from those labels.
    public class EnumLabelTests
    {
        [Fact]
        public void LabelsRoundTripAndUnknownLabelGivesZeroValue()
        {
            Assert.Equal("Out Of Range", TestState.Out_Of_Range.GetDescription());
            Assert.Equal(TestState.Out_Of_Range, "Out Of Range".GetValue<TestState>());
            Assert.Equal(Multipliers.Kilo, "k".GetValue<Multipliers>());
            // A field with a label matches only on that label, never on its own name.
            Assert.Equal(default(Multipliers), "Kilo".GetValue<Multipliers>());
        }

        [Fact]
        public void DescriptionPicksTheLabelByItsIndexAsTheAttributeDoes()
        {
            // No label has index 1, so both give the field name.
            Assert.Equal(TestState.Passed.GetEnumAttribute(1).Description, TestState.Passed.GetDescription(1));
        }
    }
}
