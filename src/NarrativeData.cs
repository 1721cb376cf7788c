/*
 * Builds the scripted dialogue for story moments. Given a level number or a Boss value, a getter
 * returns a new list of NarrativeWindowParametrs, each pairing an Id, a SpeakerParameters value
 * and a line of text looked up through PlayerData.Instance.GetLocalization. Each getter also
 * writes the static PLayVideo, PlayBeforeNarrative and VideoPath properties as a side effect, so a
 * caller must read them right after the call, before another getter overwrites them. A null return
 * means there is no dialogue for that input. SetSpiker is a separate layout step that turns a
 * SpeakerParameters value into a displayed name, label placement, portrait position, scale and
 * sprite name on one entry.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A static class, so its three properties form one shared set of state for the whole game. Every
/// getter writes into that set, and the properties are not reset between calls except where a
/// branch assigns them explicitly. Two getters called back to back therefore leave only the second
/// call's values wherever that call assigns them, and older values everywhere else.
/// </summary>
public static class NarrativeData
{
    /// <summary>
    /// Assigned by every branch of every getter, including each null-returning default. It is true
    /// only on branches that also name a clip in VideoPath. It is the one video property that every
    /// call resets, so it is the value to check before relying on PlayBeforeNarrative or VideoPath,
    /// which no-video branches leave untouched.
    /// </summary>
    public static bool PLayVideo { get; set; }
    /// <summary>
    /// Assigned only on branches that set PLayVideo to true. It is true for the level clips and for
    /// every boss intro clip except PygmyGod. It is false for the PygmyGod intro and for all three
    /// defeat clips (Dino, Tesla and MeteoriteBoss). After a call that plays no video, it still
    /// holds the value from the most recent video branch that ran.
    /// </summary>
    public static bool PlayBeforeNarrative { get; set; }
    /// <summary>
    /// Clip name, assigned alongside PlayBeforeNarrative on video branches only. For example,
    /// GetNorativeForLvl(1) sets it to "cutscene_01". A following GetNorativeForLvl(13) leaves it
    /// at "cutscene_01" while setting PLayVideo to false. It starts as null, the default for a
    /// static string, until some video branch runs.
    /// </summary>
    public static string VideoPath { get; set; }

    /// <summary>
    /// Matches Level exactly against the case labels 1, 9, 13, 31, 61, 76, 106 and 120. Any other
    /// value, such as 0, 2 or a negative number, falls to the default and returns null. Each
    /// matching case builds its list from scratch on every call, so the texts are looked up at call
    /// time, and a caller can change the returned list without affecting later calls. The cases are
    /// not in numeric order; the switch does not depend on their order.
    /// </summary>
    public static List<NarrativeWindowParametrs> GetNorativeForLvl(int Level)
    {

        switch (Level)
        {
            // Level 1 comes with a clip, flagged with PlayBeforeNarrative true. Its five entries,
            // Ids 0 to 4, all use Trindoon with Emotion.Quiet and true as the third argument, so
            // only the localized text differs from window to window.
            case 1:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "cutscene_01";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs {
                        // Every entry in this class follows this shape: an Id, a SpeakerParameters
                        // built from a speaker, an emotion and a boolean, and a Text fetched by a
                        // string key. The key is passed unchanged to GetLocalization. Entry order
                        // in the initializer is the order the list holds them in.
                        Id = 0,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("345")
                    },

                    new NarrativeWindowParametrs {
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("346")
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("347")
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("348")
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("349")
                    },

                };
            // Level 13 has no clip. Only PLayVideo is cleared, so PlayBeforeNarrative and
            // VideoPath keep whatever an earlier video branch left there. It has ten entries, Ids
            // 0 to 9. Premudra speaks most lines with false as the third argument, while
            // Trindoon's two lines (Ids 2 and 5) pass true.
            case 13:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs> {
                    new NarrativeWindowParametrs {
                        // Ids in this list run 0 to 9 in initializer order. Premudra's emotion
                        // changes between Cheerful, Quiet and Angry across consecutive entries,
                        // while the speaker and its boolean stay the same.
                        Id = 0,
                         SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Cheerful, false),

                        Text = PlayerData.Instance.GetLocalization("368"),
                    },

                    new NarrativeWindowParametrs {
                        Id = 1,
                         SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Quiet, false),

                        Text = PlayerData.Instance.GetLocalization("369"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                       SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),

                        Text = PlayerData.Instance.GetLocalization("370"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Cheerful, false),

                        Text =   PlayerData.Instance.GetLocalization("371"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("372"),
                    },

                    new NarrativeWindowParametrs {
                        Id = 5,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Angry, true),
                        Text = PlayerData.Instance.GetLocalization("373"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 6,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Angry, false),
                        Text = PlayerData.Instance.GetLocalization("374"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 7,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("375"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 8,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("376"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 9,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("377"),
                    },

                };
            // Level 31 has no clip. Its nine entries alternate Trindoon (false) and ZeleniyOstap
            // (true) for Ids 0 to 5. ZeleniyOstap then speaks the last three, Ids 6 to 8, with
            // Emotion.Sad. Here Trindoon passes false, unlike levels 1, 13, 61, 106 and 120, where
            // Trindoon passes true.
            case 31:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs> {
                    new NarrativeWindowParametrs {
                        Id = 0,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Cheerful, false),
                        Text = PlayerData.Instance.GetLocalization("411"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("412"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Cheerful, false),
                        Text = PlayerData.Instance.GetLocalization("413"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("414"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("415"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 5,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("416"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 6,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Sad, true),
                        Text = PlayerData.Instance.GetLocalization("417"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 7,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Sad, true),
                        Text = PlayerData.Instance.GetLocalization("418"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 8,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Sad, true),
                        Text = PlayerData.Instance.GetLocalization("419"),
                    },
                };
            // Level 9 sets a clip, "UFO_intro_01", with PlayBeforeNarrative true. Its nine entries
            // mostly alternate AlienSwordsman (false) and a scared Trindoon (true). Chernorot
            // appears once, at Id 7, angry, with false. Trindoon answers angrily in the last
            // entry.
            case 9:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "UFO_intro_01";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs {
                        // The Ids here run 0 to 8 in list order. Id 7 is written without a space
                        // but has the same value type as the others.
                        Id = 0,
                        SpeakerParameters = new SpeakerParameters(Speaker.AlienSwordsman,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("430"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 1,
                         SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Scared, true),
                        Text = PlayerData.Instance.GetLocalization("431"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.AlienSwordsman,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("432"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Scared, true),
                        Text = PlayerData.Instance.GetLocalization("433"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.AlienSwordsman,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("434"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 5,
                        SpeakerParameters = new SpeakerParameters(Speaker.AlienSwordsman,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("435"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 6,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Scared, true),
                        Text = PlayerData.Instance.GetLocalization("436"),
                    },
                    new NarrativeWindowParametrs {
                        Id =7,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot,   Emotion.Angry, false),
                        Text = PlayerData.Instance.GetLocalization("437"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 8,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Angry, true),
                        Text = PlayerData.Instance.GetLocalization("438"),
                    },


                };
            // Level 61 has no clip. Its seven entries bring in PremudraCorova (false) at Ids 0 and
            // 5, with Sad and then Cheerful. Goopalo and Trindoon, both true, speak the rest.
            // Goopalo's lines use Severe and Cheerful, the two emotions SetSpiker maps for
            // Goopalo.
            case 61:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs> {
                    new NarrativeWindowParametrs {
                        Id = 0,
                          SpeakerParameters = new SpeakerParameters(Speaker.PremudraCorova,   Emotion.Sad, false),
                        Text = PlayerData.Instance.GetLocalization("449"),

                    },
                    new NarrativeWindowParametrs {
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.Goopalo,   Emotion.Severe, true),
                        Text = PlayerData.Instance.GetLocalization("450"),

                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                          SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("451"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Goopalo,   Emotion.Cheerful, true),
                        Text = PlayerData.Instance.GetLocalization("452"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Angry, true),
                        Text = PlayerData.Instance.GetLocalization("453"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 5,
                         SpeakerParameters = new SpeakerParameters(Speaker.PremudraCorova,   Emotion.Cheerful, false),
                        Text = PlayerData.Instance.GetLocalization("454"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 6,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Cheerful, true),
                        Text = PlayerData.Instance.GetLocalization("455"),
                    },

                };
            // Level 76 has no clip and four entries, Ids 0 to 3. Chernorot (false) has three
            // lines: two Quiet, then one Cheerful. Goopalo (true, Severe) interrupts at Id 2.
            case 76:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs> {
                    new NarrativeWindowParametrs {
                        Id = 0,
                          SpeakerParameters = new SpeakerParameters(Speaker.Chernorot,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("466"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("467"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.Goopalo,   Emotion.Severe, true),
                        Text = PlayerData.Instance.GetLocalization("468"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot,   Emotion.Cheerful, false),
                        Text = PlayerData.Instance.GetLocalization("469"),
                    },
                };
            // Level 106 has no clip and five entries. ZeleniyOstap passes false here (Quiet, then
            // Sad), where level 31 gave it true. Trindoon (true, Quiet) speaks Ids 1, 3 and 4.
            case 106:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs> {
                    new NarrativeWindowParametrs {
                        Id = 0,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("479"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("480"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap,   Emotion.Sad, false),
                        Text = PlayerData.Instance.GetLocalization("481"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("482"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("483"),
                    },

                };
            // Level 120 sets a clip, "cow_transform_01", with PlayBeforeNarrative true. Its eleven
            // entries, Ids 0 to 10, are mostly Premudra (false) cycling through Cheerful, Angry
            // and Scared, with Trindoon (true) answering. Goopalo (true, Cheerful) closes the
            // scene at Id 10.
            case 120:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "cow_transform_01";
                return new List<NarrativeWindowParametrs> {
                    new NarrativeWindowParametrs {
                        // Premudra appears here with Scared. SetSpiker has a sprite case for that
                        // pairing, while Premudra with Sad would only log an error.
                        Id = 0,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Cheerful, false),
                        Text = PlayerData.Instance.GetLocalization("484"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Cheerful, true),
                        Text = PlayerData.Instance.GetLocalization("485"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Angry, false),
                        Text = PlayerData.Instance.GetLocalization("486"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Angry, false),
                        Text = PlayerData.Instance.GetLocalization("487"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Scared, true),
                        Text = PlayerData.Instance.GetLocalization("488"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 5,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Cheerful, false),
                        Text = PlayerData.Instance.GetLocalization("489"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 6,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Scared, false),
                        Text = PlayerData.Instance.GetLocalization("490"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 7,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon,   Emotion.Scared, true),
                        Text = PlayerData.Instance.GetLocalization("491"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 8,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Scared, false),
                        Text = PlayerData.Instance.GetLocalization("492"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 9,
                        SpeakerParameters = new SpeakerParameters(Speaker.Premudra,   Emotion.Scared, false),
                        Text = PlayerData.Instance.GetLocalization("493"),
                    },
                    new NarrativeWindowParametrs {
                        Id = 10,
                        SpeakerParameters = new SpeakerParameters(Speaker.Goopalo,   Emotion.Cheerful, true),
                        Text = PlayerData.Instance.GetLocalization("494"),
                    },
                };
                // Any level without its own case ends here. PLayVideo is cleared and null is
                // returned, so a caller has to null-check before iterating. PlayBeforeNarrative
                // and VideoPath are not touched.
                default:
                PLayVideo = false;
                return null;

        }

    }
    

    /// <summary>
    /// Does not read Level. Every call clears PLayVideo and returns null, so callers get the same
    /// no-dialogue result for any level. PlayBeforeNarrative and VideoPath are left as they were.
    /// </summary>
    public static List<NarrativeWindowParametrs> GetNarrativeForEndLvl(int Level)
    {
        PLayVideo = false;
        return null;
    }

    /// <summary>
    /// Chooses the intro dialogue for a boss. Every named case assigns all three video properties,
    /// so after one of them the static state no longer depends on earlier calls. Only the PygmyGod
    /// case sets PlayBeforeNarrative to false. An unlisted Boss value logs through Debug.LogError
    /// and returns null.
    /// </summary>
    public static List<NarrativeWindowParametrs> GetShowBossNarrative(Boss boss)
    {
        switch (boss)
        {
            // Dino sets the clip "dino_intro_01", played before the dialogue. Its eight entries,
            // Ids 0 to 7, alternate Chernorot (false) with Goopalo or Trindoon (true). Chernorot
            // goes from Quiet to Angry, and Trindoon ends Scared. The final entry's key, "544",
            // sits outside the run used by the first seven.
            case Boss.Dino:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "dino_intro_01";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{
                        Id = 0,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Quiet, false),
                        Text = PlayerData.Instance.GetLocalization("353")
                    },
                      new NarrativeWindowParametrs{
                        Id = 1,
                        SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true),
                        Text = PlayerData.Instance.GetLocalization("354")
                    },
                      new NarrativeWindowParametrs{
                        Id = 2,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false),
                        Text = PlayerData.Instance.GetLocalization("355")
                    },
                      new NarrativeWindowParametrs{
                        Id = 3,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Quiet, true),
                        Text = PlayerData.Instance.GetLocalization("356")
                    },
                       new NarrativeWindowParametrs{
                        Id = 4,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry,false),
                        Text = PlayerData.Instance.GetLocalization("357")
                    },
                        new NarrativeWindowParametrs{
                        Id = 5,
                        SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true),
                        Text = PlayerData.Instance.GetLocalization("358")
                    },
                         new NarrativeWindowParametrs{
                        Id = 6,
                        SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false),
                        Text = PlayerData.Instance.GetLocalization("359")
                    },
                          new NarrativeWindowParametrs{
                        Id = 7,
                       SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true),
                        Text = PlayerData.Instance.GetLocalization("544")
                    }

                };
            // Sniper sets the clip "sniper_intro", before the dialogue. Its six entries use the
            // compact one-line initializer with the same three fields as the multi-line form
            // above. Chernorot (false) has five of the six lines; Trindoon (true, Angry) has Id 1.
            case Boss.Sniper:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "sniper_intro";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("378")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("379")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("380")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("381")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("382")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("383")}
                };

            // Katyusha sets the clip "katya_intro", before the dialogue. Its six entries alternate
            // Chernorot (false) with Trindoon or Goopalo (true). Goopalo's single line at Id 4
            // uses Severe.
            case Boss.Katyusha:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "katya_intro";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("398")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("399")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("400")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("401")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("402")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("403")}
                };

            // Biker sets the clip "biker_intro_01", before the dialogue. It has the shortest intro
            // list, two entries: Trindoon passes false and Chernorot passes true.
            case Boss.Biker:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "biker_intro_01";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("420")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("421")}
                };

            // PygmyGod is the one intro case with PlayBeforeNarrative set to false, while still
            // setting PLayVideo and the clip "Demon_intro". Its six entries alternate an angry
            // Chernorot (false) with Trindoon (true), and Goopalo (true, Severe) has the last
            // line.
            case Boss.PygmyGod:
                PLayVideo = true;
                PlayBeforeNarrative = false;
                VideoPath = "Demon_intro";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("439")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Quiet, true), Text = PlayerData.Instance.GetLocalization("440")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("441")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("442")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("443")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("444")}
                };
            // Crab sets the clip "Nata_intro_01", before the dialogue. Its seven entries, Ids 0 to
            // 6, rotate through Trindoon, Goopalo and Chernorot, with only Chernorot passing
            // false. Trindoon opens and closes the exchange with Emotion.Scared.
            case Boss.Crab:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "Nata_intro_01";
                return new List<NarrativeWindowParametrs>
                {

                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("456")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("457")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("458")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("459")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("460")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("461")},
                    new NarrativeWindowParametrs{Id = 6,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("462")}
                };
            // Tesla sets the clip "intro_tesla", before the dialogue, and has four entries.
            // Chernorot (false) speaks Ids 0, 2 and 3 with a different emotion each time. Trindoon
            // (true, Scared) speaks Id 1.
            case Boss.Tesla:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "intro_tesla";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Quiet, false), Text = PlayerData.Instance.GetLocalization("470")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("471")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("472")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("473")}
                };
            // TeslaSecondPhase is a Boss value of its own with its own clip, "tesla_transform",
            // played before the dialogue. Its four entries give Trindoon false three times and
            // Goopalo true once. The Ids run 0 to 3 in list order, while the keys are not in
            // ascending order.
            case Boss.TeslaSecondPhase:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "tesla_transform";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, false), Text = PlayerData.Instance.GetLocalization("524")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe,true), Text = PlayerData.Instance.GetLocalization("521")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Quiet, false), Text = PlayerData.Instance.GetLocalization("522")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, false), Text = PlayerData.Instance.GetLocalization("523")}
                };
            // MeteoriteBoss sets the clip "space_start", before the dialogue. At thirteen entries,
            // Ids 0 to 12, it is the longest intro list. Premudra (false) moves from Scared to
            // Tears, while Trindoon and Goopalo (true) respond. Id 12 gives Trindoon the Sad
            // emotion.
            case Boss.MeteoriteBoss:
                PLayVideo = true;
                PlayBeforeNarrative = true;
                VideoPath = "space_start";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Scared, false), Text = PlayerData.Instance.GetLocalization("495")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("496")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("497")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("498")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("499")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Scared, false), Text = PlayerData.Instance.GetLocalization("500")},
                    new NarrativeWindowParametrs{Id = 6,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Scared, false), Text = PlayerData.Instance.GetLocalization("501")},
                    new NarrativeWindowParametrs{Id = 7,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("502")},
                    new NarrativeWindowParametrs{Id = 8,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Tears, false), Text = PlayerData.Instance.GetLocalization("503")},
                    new NarrativeWindowParametrs{Id = 9,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("504")},
                    new NarrativeWindowParametrs{Id = 10, SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("505")},
                    new NarrativeWindowParametrs{Id = 11, SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("506")},
                    new NarrativeWindowParametrs{Id = 12, SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Sad, true), Text = PlayerData.Instance.GetLocalization("507")}
                };

            // Reached for any Boss value without an intro case. PLayVideo is cleared, an error
            // naming the boss is written to the Unity console, and null is returned.
            // PlayBeforeNarrative and VideoPath keep their previous values, so callers must test
            // the result for null.
            default:
                PLayVideo = false;
                Debug.LogError("show narrative for " + boss + " boss  did`t exist");
                return null;
        }    
    }

    /// <summary>
    /// Chooses the dialogue shown after a boss is beaten. Only Dino, Tesla and MeteoriteBoss carry
    /// a clip, and all three set PlayBeforeNarrative to false. Every other named case only clears
    /// PLayVideo. The default logs an error and returns null, the same way the intro getter does.
    /// </summary>
    public static List<NarrativeWindowParametrs> GetDefeatBossNarrative(Boss boss)
    {        
        switch (boss)
        {
            // Dino's defeat sets the clip "biker_flashback_01" with PlayBeforeNarrative false. Its
            // four entries open with Chernorot using Emotion.BeatedUp, a sprite SetSpiker maps
            // only for Chernorot. Goopalo (true, Severe) speaks at Id 2.
            case Boss.Dino:
            PLayVideo = true;
            PlayBeforeNarrative = false;
            VideoPath = "biker_flashback_01";
            return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("427")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Sad, false), Text = PlayerData.Instance.GetLocalization("428")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("429")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("520")}
                };

            // Crab's defeat has no clip; only PLayVideo is cleared. It has five entries: Chernorot
            // with BeatedUp (false) twice, Goopalo with Severe (true) twice, and a scared Trindoon
            // (true) at Id 3.
            case Boss.Crab:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("474")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("475")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("476")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Scared, true), Text = PlayerData.Instance.GetLocalization("477")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("478")}
                };

            // Katyusha's defeat has no clip and six entries. Chernorot (false) starts BeatedUp,
            // then is Angry and finally Cheerful. Trindoon and Goopalo (both true) each speak
            // once.
            case Boss.Katyusha:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("405")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("406")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("407")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("408")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("409")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Cheerful, false), Text = PlayerData.Instance.GetLocalization("410")}
                };

            // Biker's defeat has no clip and eight entries. Chernorot (false) speaks six of them
            // with BeatedUp, Sad and Angry. Goopalo (Severe) and Trindoon (Angry) each speak once,
            // both passing true.
            case Boss.Biker:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("360")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe, true), Text = PlayerData.Instance.GetLocalization("361")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("362")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("363")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Sad, false), Text = PlayerData.Instance.GetLocalization("364")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("365")},
                    new NarrativeWindowParametrs{Id = 6,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Sad, false), Text = PlayerData.Instance.GetLocalization("366")},
                    new NarrativeWindowParametrs{Id = 6,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("367")}
                };
            // PygmyGod's defeat has no clip and four entries. An angry Chernorot (false)
            // alternates with Goopalo (Severe) and Trindoon (Quiet), both passing true.
            case Boss.PygmyGod:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("445")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Severe,true), Text = PlayerData.Instance.GetLocalization("446")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Angry, false), Text = PlayerData.Instance.GetLocalization("447")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Quiet, true), Text = PlayerData.Instance.GetLocalization("448")}
                };

            // Sniper's defeat has no clip. At three entries it is the shortest defeat list:
            // Chernorot with BeatedUp (false) around a single cheerful Goopalo line (true).
            case Boss.Sniper:
                PLayVideo = false;
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("463")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Goopalo, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("464")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("465")}
                };
            // Tesla's defeat sets the clip "heros_off_01" with PlayBeforeNarrative false. Its
            // eight entries are mostly a beaten-up Chernorot (false), answered by an angry
            // Trindoon (true). Premudra appears once, with Emotion.Trap and false, a pairing
            // SetSpiker maps to its own sprite.
            case Boss.Tesla:
                PLayVideo = true;
                PlayBeforeNarrative = false;
                VideoPath = "heros_off_01";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("384")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("385")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("386")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("387")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Trap, false), Text = PlayerData.Instance.GetLocalization("388")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Angry, true), Text = PlayerData.Instance.GetLocalization("389")},
                    new NarrativeWindowParametrs{Id = 6,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("390")},
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.BeatedUp, false), Text = PlayerData.Instance.GetLocalization("391")}
                };
            // MeteoriteBoss's defeat sets the clip "lose_cutscene_01s" with PlayBeforeNarrative
            // false. At thirteen entries it ties the MeteoriteBoss intro as the longest list. Here
            // Premudra and AlienSwordsman pass true, while elsewhere in this class Premudra passes
            // false. Chernorot (false) uses Happy, which only the Chernorot sprite switch handles.
            case Boss.MeteoriteBoss:
                PLayVideo = true;
                PlayBeforeNarrative = false;
                VideoPath = "lose_cutscene_01s";
                return new List<NarrativeWindowParametrs>
                {
                    new NarrativeWindowParametrs{Id = 0,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Happy, false), Text = PlayerData.Instance.GetLocalization("508")},
                    new NarrativeWindowParametrs{Id = 1,  SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap, Emotion.Quiet, true), Text = PlayerData.Instance.GetLocalization("509")},
                    new NarrativeWindowParametrs{Id = 2,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Quiet, false), Text = PlayerData.Instance.GetLocalization("510")},
                    new NarrativeWindowParametrs{Id = 3,  SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap, Emotion.Quiet, true), Text = PlayerData.Instance.GetLocalization("511")},
                    new NarrativeWindowParametrs{Id = 4,  SpeakerParameters = new SpeakerParameters(Speaker.Chernorot, Emotion.Happy, false), Text = PlayerData.Instance.GetLocalization("512")},
                    new NarrativeWindowParametrs{Id = 5,  SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap, Emotion.Sad, true), Text = PlayerData.Instance.GetLocalization("513")},
                    new NarrativeWindowParametrs{Id = 6,  SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap, Emotion.Sad, true), Text = PlayerData.Instance.GetLocalization("514")},
                    new NarrativeWindowParametrs{Id = 7,  SpeakerParameters = new SpeakerParameters(Speaker.ZeleniyOstap, Emotion.Quiet, true), Text = PlayerData.Instance.GetLocalization("515")},
                    new NarrativeWindowParametrs{Id = 8,  SpeakerParameters = new SpeakerParameters(Speaker.AlienSwordsman, Emotion.Quiet, true), Text = PlayerData.Instance.GetLocalization("516")},
                    new NarrativeWindowParametrs{Id = 9, SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Sad, true), Text = PlayerData.Instance.GetLocalization("517")},
                    new NarrativeWindowParametrs{Id = 10,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Tears, true), Text = PlayerData.Instance.GetLocalization("518")},
                    new NarrativeWindowParametrs{Id = 11,  SpeakerParameters = new SpeakerParameters(Speaker.Trindoon, Emotion.Sad, true), Text = PlayerData.Instance.GetLocalization("519")},
                    new NarrativeWindowParametrs{Id = 12,  SpeakerParameters = new SpeakerParameters(Speaker.Premudra, Emotion.Cheerful, true), Text = PlayerData.Instance.GetLocalization("426")}
                };

            // Catches any Boss value without a defeat case, for example one added to the enum
            // later. PLayVideo is cleared, an error is logged and null is returned. The logged
            // message text is the same one the intro getter uses.
            default:
                PLayVideo = false;
                Debug.LogError("show narrative for " + boss + " boss  did`t exist");
                return null;
        }

    }

    /// <summary>
    /// Fills in how one dialogue entry is drawn. First, side alone decides the name label's
    /// position and text alignment. Then a switch on the speaker sets the localized name, portrait
    /// position, scale and sprite name. For most speakers, side false mirrors side true: the x
    /// position changes sign and so does the x scale, which flips the sprite horizontally. An
    /// emotion without a sprite for that speaker logs an error and leaves TellerSpriteName
    /// unchanged. Every speaker and emotion pair used in this class's lists has a sprite case here.
    /// </summary>
    public static void SetSpiker(NarrativeWindowParametrs narrativeWindowParametrs, SpeakerParameters spikerParameters)
    {
        // The label follows side for every speaker, including one that hits the speaker default
        // below. Side true puts it at (-7.65, 2) aligned MiddleLeft. Side false mirrors it to
        // (7.65, 2) aligned MiddleRight.
        if (spikerParameters.side == true)
        {
            narrativeWindowParametrs.TellerNamePosition = new Vector2(-7.65f, 2f);
            narrativeWindowParametrs.TellerNameTextAnchor = TextAnchor.MiddleLeft;
        }
        else
        {
            narrativeWindowParametrs.TellerNamePosition = new Vector2(7.65f, 2f);
            narrativeWindowParametrs.TellerNameTextAnchor = TextAnchor.MiddleRight;
        }

        // Each speaker case sets its own localized display name, fetched by a key that is separate
        // from the dialogue text keys. A Speaker with no case here gets only the label placement
        // above; name, position, scale and sprite keep whatever values they held before.
        switch (spikerParameters.spiker)
        {
            // Trindoon with side true gets position (-8.8, -1.155, 0) and scale (1.3, 1.3, 0),
            // with the label at (-7.65, 2) aligned left. With side false the position becomes
            // (8.8, -1.155, 0) and the scale (-1.3, 1.3, 0), so the portrait moves right and turns
            // to face the other way.
            case Speaker.Trindoon:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("338");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(-8.8f, -1.155f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(1.3f, 1.3f, 0f);
                }
                else
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(8.8f, -1.155f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-1.3f, 1.3f, 0f);
                }
                // Trindoon has sprites for five emotions: Quiet, Angry, Cheerful, Scared and Sad.
                // Each sprite name string is assigned verbatim to TellerSpriteName, so editing one
                // changes exactly what that field carries.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Quiet:
                        narrativeWindowParametrs.TellerSpriteName = "Трындун (Спокойный)";
                        break;
                    case Emotion.Angry:
                        narrativeWindowParametrs.TellerSpriteName = "Трындун (Злой)";
                        break;
                    case Emotion.Cheerful:
                        narrativeWindowParametrs.TellerSpriteName = "Трындун (Веселый)";
                        break;
                    case Emotion.Scared:
                        narrativeWindowParametrs.TellerSpriteName = "Трындун (Испуганый)";
                        break;
                    case Emotion.Sad:
                        narrativeWindowParametrs.TellerSpriteName = "Трындун (Sad)";
                        break;
                    // Reached by an emotion Trindoon has no sprite for, such as Severe or
                    // BeatedUp. The error names the emotion and nothing else is assigned, so
                    // TellerSpriteName keeps its earlier value.
                    default:
                        Debug.LogError("For " + spikerParameters.emotion + "Sprite didn`t setted");
                        break;
                }
                break;
            // Chernorot's scale sign runs the opposite way to Trindoon's. Side true gets a
            // negative x scale (-1.2) and side false a positive one (1.2), while the x position
            // still changes sign with side (-9.81 versus 9.81).
            case Speaker.Chernorot:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("339");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(-9.81f, -1.82f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-1.2f, 1.2f, 0f);
                }
                else
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(9.81f, -1.82f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(1.2f, 1.2f, 0f);
                }
                // Chernorot maps six emotions, including BeatedUp and Happy, which no other
                // speaker here handles. Scared is not mapped for Chernorot and would log an error.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Quiet:
                        narrativeWindowParametrs.TellerSpriteName = "Чёрнорот (Спокойный)";
                        break;
                    case Emotion.Angry:
                        narrativeWindowParametrs.TellerSpriteName = "Чёрнорот (Злой)";
                        break;
                    case Emotion.Cheerful:
                        narrativeWindowParametrs.TellerSpriteName = "Чёрнорот (Веселый)";
                        break;
                    case Emotion.BeatedUp:
                        narrativeWindowParametrs.TellerSpriteName = "Чёрнорот (Побитый)";
                        break;
                    case Emotion.Sad:
                        narrativeWindowParametrs.TellerSpriteName = "Чёрнорот (Sad)";
                        break;
                    case Emotion.Happy:
                        narrativeWindowParametrs.TellerSpriteName = "Чёрнорот (Happy)";
                        break;
                    default:
                        Debug.LogError("For " + spikerParameters.emotion + "Sprite didn`t setted");
                        break;
                }
                break;
            // Premudra sits at (±9.7, -2.2, 0) with a scale magnitude of 1.5. It follows
            // Trindoon's sign convention: a positive x scale for side true and a negative one for
            // side false.
            case Speaker.Premudra:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("341");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(-9.7f, -2.2f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(1.5f, 1.5f, 0f);
                }
                else
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(9.7f, -2.2f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-1.5f, 1.5f, 0f);
                }
                // Premudra maps Quiet, Angry, Cheerful, Scared, Tears and Trap. Sad is not mapped
                // for Premudra and would only log an error.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Quiet:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая (Спокойная)";
                        break;
                    case Emotion.Angry:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая (Злая)";
                        break;
                    case Emotion.Cheerful:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая (Веселая)";
                        break;
                    case Emotion.Scared:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая (Испуганая)";
                        break;
                    case Emotion.Tears:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая (Tears)";
                        break;
                    case Emotion.Trap:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая (Trap)";
                        break;
                    default:
                        Debug.LogError("For " + spikerParameters.emotion + "Sprite didn`t setted");
                        break;
                }
                break;
            // ZeleniyOstap sits at (±8.26, -2.07, 0) with a scale magnitude of 1.25, following the
            // same sign convention as Trindoon.
            case Speaker.ZeleniyOstap:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("342");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(-8.26f, -2.07f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(1.25f, 1.25f, 0f);
                }
                else
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(8.26f, -2.07f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-1.25f, 1.25f, 0f);
                }
                // Only Quiet and Sad have sprites for ZeleniyOstap. Any other emotion, for example
                // Angry, logs an error and keeps the previous sprite name.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Quiet:
                        narrativeWindowParametrs.TellerSpriteName = "Зеленый Остап (нейтральный)";
                        break;
                    case Emotion.Sad:
                        narrativeWindowParametrs.TellerSpriteName = "Зеленый Остап (Печалька)";
                        break;
                    default:
                        Debug.LogError("For " + spikerParameters.emotion + "Sprite didn`t setted");
                        break;
                }
                break;
            // Goopalo sits at (±9.1, -2.44, 0) with a scale magnitude of 1.54. Side true gets the
            // positive x scale.
            case Speaker.Goopalo:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("340");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(-9.1f, -2.44f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(1.54f, 1.54f, 0f);
                }
                else {
                    narrativeWindowParametrs.TellerPosition = new Vector3(9.1f, -2.44f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-1.54f, 1.54f, 0f);
                }
                // Goopalo has sprites only for Severe and Cheerful, so a Quiet Goopalo would log
                // an error. Those two emotions are the only ones Goopalo is given in this class's
                // lists.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Severe:
                        narrativeWindowParametrs.TellerSpriteName = "Гупало (Суровый)";
                        break;
                    case Emotion.Cheerful:
                        narrativeWindowParametrs.TellerSpriteName = "Гупало (Улыбается)";
                        break;
                    default:
                        Debug.LogError("For " + spikerParameters.emotion + "Sprite didn`t setted");
                        break;
                }
                break;
            // PremudraCorova has the widest offset, ±10.21, and the largest mirrored scale, 1.7,
            // of the speakers that switch sides. Its display name uses its own localization key,
            // separate from Premudra's.
            case Speaker.PremudraCorova:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("344");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(-10.21f, -2.57f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(1.7f, 1.7f, 0f);
                }
                else
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(10.21f, -2.57f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-1.7f, 1.7f, 0f);
                }
                // Only Cheerful and Sad are mapped for PremudraCorova. Any other emotion logs an
                // error without assigning a sprite.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Cheerful:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая в облике коровки (довольная)";
                        break;
                    case Emotion.Sad:
                        narrativeWindowParametrs.TellerSpriteName = "Премудрая в облике коровки (недовольная)";
                        break;
                    default:
                        Debug.LogError("For " + spikerParameters.emotion + "Sprite didn`t setted");
                        break;
                }
                break;
            case Speaker.AlienSwordsman:
                narrativeWindowParametrs.TellerName = PlayerData.Instance.GetLocalization("343");
                if (spikerParameters.side == true)
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(9.19f,-1.83f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-2.5f, 2.5f, 0f);
                }
                else
                {
                    narrativeWindowParametrs.TellerPosition = new Vector3(9.19f, -1.83f, 0f);
                    narrativeWindowParametrs.TellerScale = new Vector3(-2.5f, 2.5f, 0f);
                }
                // Unlike the other speakers, the default here assigns the same sprite as Quiet.
                // Any emotion therefore resolves to "AlienSpiker", and this speaker never logs a
                // missing-sprite error.
                switch (spikerParameters.emotion)
                {
                    case Emotion.Quiet:
                        narrativeWindowParametrs.TellerSpriteName = "AlienSpiker";
                        break;
                    default:
                        narrativeWindowParametrs.TellerSpriteName = "AlienSpiker";
                        break;
                }
                break;
            // An unlisted speaker falls through silently, with no log. Only the name label
            // placement set above applies to such an entry.
            default:
                break;
        }    
    }
}
