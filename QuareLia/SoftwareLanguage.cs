/*
 * Two language choices, Persian as the zero default and English as 1.
 */
namespace QuareLia;
public enum SoftwareLanguage
    {
        Persian = 0,
        English = 1
    }
