local M = {}
function M:OnInit(...) print("flow/fs_login OnInit", ...) end
function M:PreEnter() print("flow/fs_login PreEnter") end
function M:OnEnter() print("flow/fs_login OnEnter") end
function M:OnExit() print("flow/fs_login OnExit") end
function M:Reset() print("flow/fs_login Reset") end
function M:OnDelete() print("flow/fs_login OnDelete") end
return M
