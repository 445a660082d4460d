/*
 * Text entry modes 0 to 4: four number variants first, then Text last.
 */
namespace QuareLia;
public enum TypeOfTextNumbers
    {
        NumberWithoutEmpty = 0,
        NumberWithoutEmptyAndNowIsTextAndReadOnly = 1,
        NumberWithEmptyandNowIsEmpty = 2,
        NumberWithEmptyandNowIsNumber = 3,
        Text = 4
    }
