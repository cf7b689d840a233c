/*
 * Wallet request kinds and wallet server result codes, each with explicit numbers. Requests run
 * from 0 to 13. Results split into successes 0 to 12 and errors 128 to 146, with _Null_Msg set
 * apart at 200.
 */
using UnityEngine;

/// <summary>
/// 钱包请求类型
/// </summary>
public enum WalletMSGInfo
{
    _Transaction_Type_Open_ = 0,
    _Transaction_Type_Log_ = 1,
    _Transaction_Type_SetPassword_ = 2,
    _Transaction_Type_ResetPassword_ = 3,
    _Transaction_Type_ForgetPassword_ = 4,
    _Transaction_Type_QueryHasPassword_ = 5,
    _Transaction_Type_Query_Trade_ = 6,
    _Transaction_Type_Trade_ = 7,
    _Transaction_Type_Trade_DB_Handle_Directly_ = 8,
    _Transaction_Type_Trade_DB_Log_ = 9,
    _Transaction_Type_Update_Trade_Order_Status_ = 10,
    _Transaction_Type_Create_Wallet_Success_ = 11,
    _Transaction_Type_Query_Wallet_Success_ = 12,
    _Transaction_Type_Transaction_Success_ = 13
}

/// <summary>
/// 钱包服务器返回类型
/// </summary>
public enum RecieveWalletInfo
{
    /// <summary>
    /// Every value here lies between 0 and 255, so each one fits in a single byte.
    /// </summary>
    _Transaction_Result_Open_ = 0,
    _Transaction_Result_Not_Open_ = 1,
    _Transaction_Result_Log_ = 2,
    _Transaction_Result_SetPassword_Success_ = 3,
    _Transaction_Result_ResetPassword_Success_ = 4,
    _Transaction_Result_Query_Trade_Success_ = 5,
    _Transaction_Result_Trade_Success_ = 6,
    _Transaction_Result_Update_Trade_Status_ = 7,
    _Transaction_Result_Trade_Success_To_DB_Directly_ = 8,
    _Transaction_Result_Trade_Success_To_DB_Log_ = 9,
    _Transaction_Result_Query_Pwd_Success_ = 10,
    _Transaction_Result_Load_Address_ = 11,
    _Transaction_Result_Target_Transaction_Already_Handle_ = 12,
    /// <summary>
    /// Errors begin at 128, so a value from 128 to 146 marks a failure and anything below 128 is a
    /// success result. A plain check for 128 or more would also catch _Null_Msg at 200.
    /// </summary>
    _Transaction_Result_Error_ = 128,
    _Transaction_Result_Error_Already_Password = 129,
    _Transaction_Result_Error_No_OldPassword = 130,
    _Transaction_Result_Error_Old_Password_Wrong_ = 131,
    _Transaction_Result_Error_The_Same_Password_ = 132,
    _Transaction_Result_Error_Not_More_Than_ = 133,
    _Transaction_Result_Error_Source_Not_Enough_ = 134,
    _Transaction_Result_Error_Target_Not_Exist_ = 135,
    _Transaction_Result_Error_Pass_Incorrect_ = 136,
    _Transaction_Result_Error_Max_Passwd_Input_ = 137,
    _Transaction_Result_Error_TradeClosed = 138,
    _Transaction_Result_Error_Max_Transaction_ = 139,
    _Transaction_Result_Error_MoreThan_MaxTransaction_ = 140,
    _Transaction_Result_Error_TargetIsSelf = 141,
    _Transaction_Result_Error_Not_Enough_Gold_ = 142,
    _Transaction_Result_Error_No_Transaction_Item_ = 143,
    _Transaction_Result_Error_No_IdCard_Verify_ = 144,
    _Transaction_Result_Error_Max_Transaction_Item_ = 145,
    _Transaction_Result_Error_Target_Address_ = 146,
    /// <summary>
    /// _Null_Msg sits outside both the success and error blocks, so it never collides with a real
    /// result.
    /// </summary>
    _Null_Msg = 200
}
