/*
 * Declares fourteen members, with colStateName as 0, colTrip1 to colTrip8 as 4 to 11, colComment
 * as 12 and colObj as 13.
 */
namespace LorroVan.AMProSequencer
{
    public enum DtblLevelAssessmentColumnNames
    {
        colStateName,
        colImage,
        colResult,
        colTolerance,
        colTrip1,
        colTrip2,
        colTrip3,
        colTrip4,
        colTrip5,
        colTrip6,
        colTrip7,
        colTrip8,
        colComment,
        colObj
    }
}
