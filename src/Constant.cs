/// <summary>
/// Holds the program's message strings as public static fields. Blank lines group them into result
/// and claim notices, password change checks, betting-phase prompts, sign-up checks, ticket
/// outcomes and game-status prompts. The fields are static but neither const nor readonly, so every
/// reader shares one value that any code can reassign at runtime.
/// </summary>
public class Constants
{

    public static string NO_RESULT = "RESULT NOT DECLARED YET";

    public static string ALL_TICKETS_CLAIMED = "ALL TICKETS CLAIMED";
    public static string TAKE_FAILED = "TAKE FAILED";
    public static string NOT_ENOUGH_POINTS = "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT";
    public static string PASSWORD_CHANGED_MSG = "Your password has been changed SUCCESSFULLY!";
    public static string PASSWORD_CHANGED_INVALID = "Please check your current password!";
    public static string PASSWORD_CHANGED_CONF_INVALID = "Confirm password is not same as current password!";
    public static string PASSWORD_CHANGED_EMPTY = "Password can't be empty!";

    public static string PLACE_YOUR_CHIPS = "Place your chips";
    public static string NO_MORE_PLAY = "No More Play";
    public static string LAST_CHANCE = "Last Chance";

    public static string SIGNUP_EMPTY_USERNAME = "Please Enter Username";
    public static string SIGNUP_INVALID_DOB = "Enter valid Date of Birth";
    public static string SIGNUP_EMPTY_EMAIL = "Email should not be empty";
    public static string SIGNUP_INVALID_EMAIL = "Enter valid Email";
    public static string SIGNUP_LOGGING_IN = "Logging In.....";
    public static string YOU_WIN = "YOU WIN";

    public static string MAX_LIMIT_REACHED = "Maximum bet limit reached";


    /// <summary>
    /// Ends with a colon and a space, so text appended to it reads as the bet's ID.
    /// </summary>
    public static string TICKET_SAVED = "YOUR BET HAS BEEN ACCEPTED WITH ID: ";
    public static string TICKET_SAVED_FAILED = "FAILED TO SAVE BET";
    public static string TICKET_CANCEL_FAILED = "TICKET CANCEL FAILED";
    public static string INVALID_CLAIM = "INVALID CLAIM";
    public static string TICKET_REPRINT_FAIL = "TICKET REPRINT FAILED";
    public static string TICKET_PRINT_FAIL = "TICKET PRINT FAILED";
    public static string TICKET_CANCELED = "TICKET CANCELED";
    public static string TICKET_CLAIMED = "TICKET CLAIM SUCCESSFULL";
    public static string AUTO_CLAIM_SUCCESS = "AUTO CLAIM SUCCESSFULL";
    public static string LAST_SPIN_CANT_CLAIM = "LAST SPIN WIN AMOUNT CAN'T BE CLAIMED";
    public static string YOUR_MIN_BET = "Your Minimum Bet is 1";


    public static string FOR_AMUSE_ONLY = "FOR AMUSEMENT ONLY!";
    public static string BET_ACCEPTED = "Your Bet has been Accepted";
    public static string REAL_GAME = "REAL GAME!!!";
    public static string GAME_OVER_PREV_BET = "Game Over Press Prev Bet Button Or Make Bet.";
    public static string CONG_YOU_WIN = "Congratulation!!! You Win";
    public static string BET_TIME = "This is Bet Time";
    public static string TAKE_WIN_AMOUNT = "Congratulation!!! you Win.";
    public static string DEMO_GAME_BETOK = "This is Demo Game Because you dont Press Betok button";
    public static string PLEASE_YOUR_MIN_BET = "Please make a Minimum Bet is 1";
    public static string NOW_GAME_START = "Now Game Start";
    public static string MIN_ALLOW_BET_10 = "Minimum allowed bet is : 10";
}
/// <summary>
/// Gives each kind of bet the label and payout odds shown for it, such as 35:1 for a straight-up
/// bet. Three fields share the label Split but carry odds of 17:1, 2:1 and 1:1, so only the field
/// name tells them apart.
/// </summary>
public class ButtonSplits
{
    public static string TopLine5 = "Topline With Odds 6:1";
    public static string Street3 = "Street With Odds 11:1";
    public static string Split12 = "Split With Odds 2:1";
    public static string Corner4 = "Corner With Odds 8:1";
    public static string Split2 = "Split With Odds 17:1";
    public static string Single1 = "Straight up With Odds 35:1";
    public static string Line6 = "Line With Odds 5:1";
    public static string Split18 = "Split With Odds 1:1";
   }
