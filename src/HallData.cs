/*
 * Plain holder for a paged reply: result code, message, paging counts and a raw LitJson payload.
 */
using LitJson;

public class HallData
{
    public int result;
    public string message;
    public int page;
    public int total;
    public int totalPage;
    public JsonData data;
    public HallData() { }
}
