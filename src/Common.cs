/*
 * Shared enumerations; the names of the WriteMode values are matched as text against saved
 * writemode attributes.
 */
namespace welsano
{
    public enum FileKind { RACE, UMA, HI,KAI }
    public enum TGCommentKind
    {
        RACECOME,
        KEKKACOME,
        YOSOUCOME,KOLCOME,JISOUCOME
        ,OZZ
        ,GAIBUSISU
        ,USERCSV
   }
    public enum WriteMode { OVERWRITE = 0, ADDWRITE = 1 }
}
