local M = {}
function M:OnInit(...) print("flow/fs_gameexit OnInit", ...) end
function M:PreEnter() print("flow/fs_gameexit PreEnter") end
function M:OnEnter() print("flow/fs_gameexit OnEnter") end
function M:OnExit() print("flow/fs_gameexit OnExit") end
function M:Reset() print("flow/fs_gameexit Reset") end
function M:OnDelete() print("flow/fs_gameexit OnDelete") end
return M
